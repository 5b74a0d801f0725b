/*
 * Holds the Active Directory import settings shown under UserGroups in the vault settings editor.
 * Each nullable property pairs editor metadata with a JsonMapping to a key directly under
 * $.MFServer in the server JSON section, not under a nested object as in the thumbnail node.
 * UserGroupsNode exposes this node as its single child.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.UserGroups.ActiveDirectoryImporting
{
    using CyviRel.VaultSettingsManager.Resources;
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.Contexts;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// No member has logic: values move between the editor, the data-contract JSON and the mapped
    /// server keys only through the attributes.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryImportingNode
    {
        /// <summary>
        /// The integer editor gets Min = 1 and Max = Int32.MaxValue, so a count of 0 or less falls
        /// outside the editor's range. The editor default is 1000. Order 1 places this member
        /// before the Order 99 members.
        /// </summary>
        [DataMember(Name = "maxUserCountFromGroup", EmitDefaultValue = false, Order = 1)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting_MaxUserCountFromGroup", DefaultValue = 1000, Min = 1, Max = Int32.MaxValue)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.MaxUserCountFromGroup")]
        public int? MaxUserCountFromGroup { get; set; }

        /// <summary>
        /// Mapped to the key ADSITimeoutInSeconds although the data member is named adsiTimeout.
        /// The editor default is 60, with no Min or Max. ShowWhen matches only when this sibling's
        /// own value is truthy or is '', false, 0 or zero-length. Security marks the system
        /// administrator level for changes.
        /// </summary>
        [DataMember(Name = "adsiTimeout", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting_AdsiTimeout", DefaultValue = 60, ShowWhen = ".parent._children{.key == 'adsiTimeout' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.ADSITimeoutInSeconds")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public int? AdsiTimeout { get; set; }

        /// <summary>
        /// This and the next two booleans default to true in the editor but stay null until set. A
        /// null is left out of the serialized node, while an explicit false is written.
        /// </summary>
        [DataMember(Name = "includeForeignSecurityPrincipalsInGroups", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting_IncludeForeignSecurityPrincipalsInGroups", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.IncludeForeignSecurityPrincipalsInGroups")]
        public bool? IncludeForeignSecurityPrincipalsInGroups { get; set; }

        [DataMember(Name = "includeMembersOfGroupsLocatedInOtherForests", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting_IncludeMembersOfGroupsLocatedInOtherForests", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.IncludeMembersOfGroupsLocatedInOtherForests")]
        public bool? IncludeMembersOfGroupsLocatedInOtherForests { get; set; }

        [DataMember(Name = "allowUserUndeletionByADSync", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting_AllowUserUndeletionByADSync", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.AllowUserUndeletionByADSync")]
        public bool? AllowUserUndeletionByADSync { get; set; }
    }
}
