namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.ReplicationJobs;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Container node for pipeline replication settings.
    /// </summary>
    [DataContract]
    public class ReplicationNode
    {
        /// <summary>
        /// Pipeline replication exporting settings
        /// </summary>
        [DataMember(Name = "exporting", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting")]
        public Exporting.ExportingNode Exporting { get; set; }

        /// <summary>
        /// Pipeline replication importing settings
        /// </summary>
        [DataMember(Name = "importing", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing")]
        public Importing.ImportingNode Importing { get; set; }

        /// <summary>
        /// A toggle for allow or deny users and groups to be created or updated during replication into a vault.
        /// </summary>
        [DataMember(Name = "enableUserAndUserGroupModificationDuringReplication", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(
                Label = "$$$__Label", 
                HelpText = "$$$__HelpText", 
                ResourceIdPrefix = "Replication_EnableUserAndUserGroupModificationDuringReplication", 
                DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.EnableUserAndUserGroupModificationDuringReplication", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [Feature("T150685_ModifyUserDuringReplication")]
        [SecurityAttribute(ChangeBy = SecurityAttribute.UserLevel.SystemAdministrator)]
        public bool? EnableUserAndUserGroupModificationDuringReplication { get; set; }

        /// <summary>
        /// Defines the settings for replication jobs, if those are to be used. Replication jobs can be used to limit vault contents transferred to a data replica vault.
        /// </summary>
        [DataMember(Name = "replicationJobs", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs")]
        public List<ReplicationJobsNode> ReplicationJobs { get; private set; } = new List<ReplicationJobsNode>();
    }
}
