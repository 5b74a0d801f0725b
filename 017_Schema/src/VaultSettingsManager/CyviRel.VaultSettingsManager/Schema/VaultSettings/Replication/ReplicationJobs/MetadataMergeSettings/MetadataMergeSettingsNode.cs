namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.ReplicationJobs.MetadataMergeSettings
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Merge options for simple metadata merging.
    /// </summary>
    [DataContract]
    public class MetadataMergeSettingsNode
    {
        /// <summary>
        /// This option only applies to cases where the source vault's metadata fields contain empty values and the data replica vault's metadata fields contain non-empty values. If this option is disabled, such metadata fields' data replica vault values will be kept.
        /// </summary>
        [DataMember(Name = "emptyValuesOverride", EmitDefaultValue = false, Order = 2)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings_EmptyValuesOverride", DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].EmptyValuesOverride", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool? EmptyValuesOverride { get; set; }

        /// <summary>
        /// This option only applies to cases where the source vault's object version has files with non-identical contents compared to the data replica vault's object version files. If this option is enabled, the source vault's object version data will always override the data replica vault's object version data. If this option is disabled, the data replica vault's object version's file contents will be kept.
        /// </summary>
        [DataMember(Name = "overrideWithFiles", EmitDefaultValue = false, Order = 3)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings_OverrideWithFiles", DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].OverrideWithFiles", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool? OverrideWithFiles { get; set; }

        /// <summary>
        /// When enabled, the simple metadata merge tool will set a specific Last Modified date to replicated objects.
        /// </summary>
        [DataMember(Name = "overrideLastModified", EmitDefaultValue = false, Order = 4)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModified", DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].LastModifiedOverride", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool? OverrideLastModified { get; set; }

        /// <summary>
        /// When enabled, the simple metadata merge tool will set a specific Last Modified By user for replicated objects.
        /// </summary>
        [DataMember(Name = "overrideLastModifiedBy", EmitDefaultValue = false, Order = 5)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModifiedBy", DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].LastModifiedByOverride", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool? OverrideLastModifiedBy { get; set; }

        /// <summary>
        /// If defined, simple metadata merge will consider only the defined object types.
        /// </summary>
        [DataMember(Name = "objectTypes", EmitDefaultValue = false, Order = 1)]
        [MFObjType(AllowEmpty = true)]
        [MFiles.VAF.Configuration.JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_ReplicationJobs_MetadataMergeSettings_ObjectTypes")]
        [JsonMapping("ServerJson", "$.MFServer.ReplicationJobs[*].ObjectTypes", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public List<MFIdentifier> ObjectTypes { get; private set; } = new List<MFIdentifier>();
    }
}
