using System;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.DatabaseSessionCache
{
    [DataContract]
    public class DatabaseSessionCacheNode
    {
        [DataMember(Name = "maxCachedDbSessionsPerConnectionString", EmitDefaultValue = false, Order = 1)]
        [JsonConfIntegerEditor(Label = Strings.Database.DatabaseSessionCache.MaxCachedDbSessionsPerConnectionString.Label,
                               HelpText = Strings.Database.DatabaseSessionCache.MaxCachedDbSessionsPerConnectionString.HelpText,
                               ResourceIdPrefix = "Database_DatabaseSessionCache_MaxCachedDbSessionsPerConnectionString",
                               DefaultValue = 50,
                               Min = 1)]
        [JsonMapping(jsonPath: "$.MFServer.MaxCachedDBSessionsPerConnectionString",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<int> MaxCachedDbSessionsPerConnectionString { get; set; }

        /// <summary>
        /// Configure SQL command execution timeout by setting the value in seconds (Default value 3600 seconds, 1 hour)
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property CachedDBCommandTimeoutInSeconds (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service, M-Files Administration service and finally Messenger service.
        /// </summary>
        [DataMember(Name = "cachedDbCommandTimeoutInSeconds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = Strings.Database.DatabaseSessionCache.CachedDbCommandTimeoutInSeconds.Label,
                               HelpText = Strings.Database.DatabaseSessionCache.CachedDbCommandTimeoutInSeconds.HelpText,
                               ResourceIdPrefix = "Database_DatabaseSessionCache_CachedDbCommandTimeoutInSeconds",
                               DefaultValue = 3600,
                               Min = 1)]
        [JsonMapping(jsonPath: "$.MFServer.CachedDBCommandTimeoutInSeconds",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<int> CachedDbCommandTimeoutInSeconds { get; set; }

        /// <summary>
        /// Configure SQL session timeout
        /// SQL sessions can be timed out by setting the value in seconds. (Default 864000 seconds = 10 days) 
        /// Setting the timeout value to zero will disable the timeout completely.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property CachedDBSessionTimeoutInSeconds (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service and finally Messenger service.
        /// </summary>
        [DataMember(Name = "cachedDbSessionTimeoutInSeconds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = Strings.Database.DatabaseSessionCache.CachedDbSessionTimeoutInSeconds.Label,
                               HelpText = Strings.Database.DatabaseSessionCache.CachedDbSessionTimeoutInSeconds.HelpText,
                               ResourceIdPrefix = "Database_DatabaseSessionCache_CachedDbSessionTimeoutInSeconds",
                               DefaultValue = 864000,
                               Min = 1)]
        [JsonMapping(jsonPath: "$.MFServer.CachedDBSessionTimeoutInSeconds",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<int> CachedDbSessionTimeoutInSeconds { get; set; }
    }
}
