namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.ReplicationJobs
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Replication job ID
    /// </summary>
    [DataContract]
    [MFiles.VAF.Configuration.JsonConfEditor(NameMember = "jobId")]
    public class ReplicationJobsNode
    {
        /// <summary>
        /// Replication job ID
        /// </summary>
        [DataMember(Name = "jobId", EmitDefaultValue = false, Order = 1)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Replication_ReplicationJobs_JobId",
            IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].JobID", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public string JobId { get; set; }

        /// <summary>
        /// Defines metadata merging options for the job if simple metadata merging is enabled (<see cref="SimpleMetadataMergeEnabled"/>)).
        /// </summary>
        [DataMember(Name = "metadataMergeSettings", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings",
            ShowWhen = ".parent._children{ .key === 'simpleMetadataMergeEnabled' && .value === true }")]
        public MetadataMergeSettings.MetadataMergeSettingsNode MetadataMergeSettings { get; set; }

        /// <summary>
        /// Simple metadata merge enabled
        /// </summary>
        [DataMember(Name = "simpleMetadataMergeEnabled", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Replication_ReplicationJobs_SimpleMetadataMergeEnabled", 
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].SimpleMetadataMergeEnabled", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool? SimpleMetadataMergeEnabled { get; set; }

        /// <summary>
        /// GUID uniquely identifying a set of values within the list.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].ArrayElementGuid", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
