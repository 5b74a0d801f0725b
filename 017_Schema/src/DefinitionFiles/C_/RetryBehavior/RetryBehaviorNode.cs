using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;
using MFilesAPI;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior.ShortWaitPeriods;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior.LongWaitPeriods;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior
{
    [DataContract]
    public class RetryBehaviorNode
    {
        /* Premium optimization items */

        [DataMember(Name = "databaseRetryLogLevel", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.DatabaseRetryLogLevel.Label,
                        HelpText = Strings.Database.RetryBehavior.DatabaseRetryLogLevel.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_DatabaseRetryLogLevel",
                        DefaultValue = RetryLoggingLevel.OnError)]
        [JsonMapping(jsonPath: "$.MFServer.DatabaseRetryLogLevel",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public RetryLoggingLevel DatabaseRetryLogLevel { get; set; }

        /// <summary>
        /// SQL retry transactions will use a very short interval and will be tried five (5) times.
        /// The operations are normal SQL operations that are retried, such as ”Begin Transaction”.
        /// </summary>
        [DataMember(Name = "shortWaitPeriods", EmitDefaultValue = false, Order = 2)]
        [MapObjectToArray(null)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.Label,
                        ChildName = Strings.Database.RetryBehavior.ShortWaitPeriods.ChildLabel,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods")]
        [JsonMapping(jsonPath: "$.MFServer.DatabaseRetryWaitPeriodsShort",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public ShortWaitPeriodsNode ShortWaitPeriods { get; set; }

        /// <summary>
        /// SQL retry transactions will use a long interval and will be tried ten (10) times.
        /// The operations are critical SQL operations that are retried, such as ”Commit Transaction”.
        /// </summary>
        [DataMember(Name = "longWaitPeriods", EmitDefaultValue = false, Order = 3)]
        [MapObjectToArray(null)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods")]
        [JsonMapping(jsonPath: "$.MFServer.DatabaseRetryWaitPeriodsLong",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public LongWaitPeriodsNode LongWaitPeriods { get; set; }
    }
}
