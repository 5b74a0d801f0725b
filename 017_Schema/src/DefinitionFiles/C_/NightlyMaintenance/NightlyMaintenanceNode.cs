using System;
using System.Collections.Generic;
using System.Linq;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.NightlyMaintenance
{
    [DataContract]
    public class NightlyMaintenanceNode
    {
        /// <summary>
        /// Prevents the M-Files Server service from performing nightly maintenance.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property CanPerformNightlyMaintenance to ever have value false (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service.
        ///  - If you update property CanPerformNightlyMaintenance to ever have value true (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service, M-Files Administration service and finally Messenger service.
        /// </summary>
        [DataMember(Name = "canPerformNightlyMaintenance", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = Strings.Database.NightlyMaintenance.CanPerformNightlyMaintenance.Label,
                        HelpText = Strings.Database.NightlyMaintenance.CanPerformNightlyMaintenance.HelpText,
                        ResourceIdPrefix = "Database_NightlyMaintenance_CanPerformNightlyMaintenance",
                        DefaultValue = true)]
        [JsonMapping(jsonPath: "$.MFServer.CanPerformNightlyMaintenance",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> CanPerformNightlyMaintenance { get; set; }

        /// <summary>
        /// Makes nightly maintenance run automatic state changes.
        /// Unlike the RunNightlyMaintenanceOnBackground setting (which has no effect on the nightly maintenance run time),
        /// automatic state changes must always be performed on a specific time, so that states can be changed correctly according to time needs.
        /// We can't even select values for NightlyMaintenanceHourLocalTime and NightlyMaintenanceMinuteLocalTime for vaults
        /// that are associated to an M-Files Cloud tenant because the time must always be reset in cloud installations for vaults to work correctly.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property RunAutomaticStateChangesDuringNightlyMaintenance to ever have value true (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service.
        ///  - If you update property RunAutomaticStateChangesDuringNightlyMaintenance to ever have value false (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service and finally also Messenger service.
        /// </summary>
        [DataMember(Name = "runAutomaticStateChangesDuringNightlyMaintenance", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = Strings.Database.NightlyMaintenance.RunAutomaticStateChangesDuringNightlyMaintenance.Label,
                        HelpText = Strings.Database.NightlyMaintenance.RunAutomaticStateChangesDuringNightlyMaintenance.HelpText,
                        ResourceIdPrefix = "Database_NightlyMaintenance_RunAutomaticStateChangesDuringNightlyMaintenance",
                        DefaultValue = false)]
        [JsonMapping(jsonPath: "$.MFServer.RunAutomaticStateChangesDuringNightlyMaintenance",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> RunAutomaticStateChangesDuringNightlyMaintenance { get; set; }

        /// <summary>
        /// Setting NightlyMaintenanceHourLocalTime will affect automatic state changes only when the
        /// RunAutomaticStateChangesDuringNightlyMaintenance property is true. See explanation from there.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property NightlyMaintenanceHourLocalTime (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service and finally also Messenger service.
        /// </summary>
        [DataMember(Name = "nightlyMaintenanceHourLocalTime", EmitDefaultValue = false, Order = 2)]
        [JsonConfIntegerEditor(Label = Strings.Database.NightlyMaintenance.NightlyMaintenanceHourLocalTime.Label,
                               HelpText = Strings.Database.NightlyMaintenance.NightlyMaintenanceHourLocalTime.HelpText,
                               ResourceIdPrefix = "Database_NightlyMaintenance_NightlyMaintenanceHourLocalTime",
                               DefaultValue = 4,
                               Min = 0,
                               Max = 23)]
        [JsonMapping(jsonPath: "$.MFServer.NightlyMaintenanceHourLocalTime",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<int> NightlyMaintenanceHourLocalTime { get; set; }

        /// <summary>
        /// Setting NightlyMaintenanceMinuteLocalTime will affect automatic state changes only when the
        /// RunAutomaticStateChangesDuringNightlyMaintenance property is true. See explanation from there.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property NightlyMaintenanceMinuteLocalTime (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service and finally also Messenger service.
        /// </summary>
        [DataMember(Name = "nightlyMaintenanceMinuteLocalTime", EmitDefaultValue = false, Order = 3)]
        [JsonConfIntegerEditor(Label = Strings.Database.NightlyMaintenance.NightlyMaintenanceMinuteLocalTime.Label,
                               HelpText = Strings.Database.NightlyMaintenance.NightlyMaintenanceMinuteLocalTime.HelpText,
                               ResourceIdPrefix = "Database_NightlyMaintenance_NightlyMaintenanceMinuteLocalTime",
                               DefaultValue = 30,
                               Min = 0,
                               Max = 59)]
        [JsonMapping(jsonPath: "$.MFServer.NightlyMaintenanceMinuteLocalTime",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<int> NightlyMaintenanceMinuteLocalTime { get; set; }

        /// <summary>
        /// Makes nightly maintenance task part of background tasks on the current server machine.
        /// Value is true by default. Custom value false might affect on real time state changes negatively.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property RunAutomaticStateChangesOnBackground (using MFSA e.g. M-Files Admin),
        ///    you need to restart M-Files Server service.
        /// </summary>
        [DataMember(Name = "runAutomaticStateChangesOnBackground", EmitDefaultValue = false, Order = 4)]
        [JsonConfEditor(Label = Strings.Database.NightlyMaintenance.RunAutomaticStateChangesOnBackground.Label,
                        HelpText = Strings.Database.NightlyMaintenance.RunAutomaticStateChangesOnBackground.HelpText,
                        ResourceIdPrefix = "Database_NightlyMaintenance_RunAutomaticStateChangesOnBackground",
                        DefaultValue = true)]
        [JsonMapping(jsonPath: "$.MFServer.RunAutomaticStateChangesOnBackground",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> RunAutomaticStateChangesOnBackground { get; set; }

        /// <summary>
        /// Performs only direct group synchronization of External Group Provider Users
        /// that are about to expire on-demand in sync templates and only during nightly maitenance.
        /// 
        /// Required also in Database/DatabaseTables section:
        ///  - If you update property RunUserGroupSynchronizationOnlyDuringNightlyMaintenance (using MFSA e.g. M-Files Admin)
        ///    and it's value is true you need to restart M-Files Server service.
        ///  - If you update property RunUserGroupSynchronizationOnlyDuringNightlyMaintenance (using MFSA e.g. M-Files Admin)
        ///    and it's value is false you need to restart M-Files Server service and finally also messenger service.
        /// </summary>
        [DataMember(Name = "runUserGroupSynchronizationOnlyDuringNightlyMaintenance", EmitDefaultValue = false, Order = 5)]
        [JsonConfEditor(Label = Strings.Database.NightlyMaintenance.RunUserGroupSynchronizationOnlyDuringNightlyMaintenance.Label,
                        HelpText = Strings.Database.NightlyMaintenance.RunUserGroupSynchronizationOnlyDuringNightlyMaintenance.HelpText,
                        ResourceIdPrefix = "Database_NightlyMaintenance_RunUserGroupSynchronizationOnlyDuringNightlyMaintenance",
                        DefaultValue = false)]
        [JsonMapping(jsonPath: "$.MFServer.RunUserGroupSynchronizationOnlyDuringNightlyMaintenance",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> RunUserGroupSynchronizationOnlyDuringNightlyMaintenance { get; set; }

        /* Premium performance optimization items */
        /**
         * The tables in question are often pretty central and can sometime reside in the Cache.
         * In those cases MF_UPD_STATS does not necessarily update those tables and there can
         * separately be changes to the data content within those tables until the time when MF_UPD_STATS
         * updates those tables.
         **/
        [DataMember(Name = "tablesForFullStatsUpdatesInNightlyMaintenance", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Database.NightlyMaintenance.TablesForFullStatsUpdatesInNightlyMaintenance.Label,
                        ChildName = Strings.Database.NightlyMaintenance.TablesForFullStatsUpdatesInNightlyMaintenance.ChildLabel,
                        HelpText = Strings.Database.NightlyMaintenance.TablesForFullStatsUpdatesInNightlyMaintenance.HelpText,
                        ResourceIdPrefix = "Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance",
                        ShowWhen = ".parent._children{.key == 'tablesForFullStatsUpdatesInNightlyMaintenance' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping(jsonPath: "$.MFServer.TablesForFullStatsUpdatesInNightlyMaintenance",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public List<string> TablesForFullStatsUpdatesInNightlyMaintenance { get; private set; } = new List<string>();
    }
}
