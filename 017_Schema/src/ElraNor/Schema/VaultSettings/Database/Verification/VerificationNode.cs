/*
 * Groups the vault verification settings reached through DatabaseNode.Verification. Errors and
 * Repopulation are nested nodes that the editor hides when their value is null or missing, and
 * only vault administrators may change them. TakeVaultOffline is a flag written to the server
 * JSON. Null members are omitted from serialized output.
 */
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification.Errors;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification.Repopulation;
using System.Runtime.Serialization;
using JsonMapping = MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification
{
    /// <summary>
    /// A container for the Verification node.
    /// </summary>
    [DataContract]
    public class VerificationNode
    {
        /// <summary>
        /// ShowWhen selects the sibling keyed errors and passes for a truthy value or for '',
        /// false, 0 or an empty value, so only a null or missing value hides the node.
        /// </summary>
        [DataMember(Name = "errors", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Errors",
            ShowWhen = ".parent._children{.key == 'errors' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
            )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public ErrorsNode Errors { get; set; }

        /// <summary>
        /// Follows the same visibility and security rules as Errors, keyed repopulation. Its
        /// settings map under $.MFServer.VerifyVault, like TakeVaultOffline.
        /// </summary>
        [DataMember(Name = "repopulation", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Repopulation",
            ShowWhen = ".parent._children{.key == 'repopulation' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
            )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public RepopulationNode Repopulation { get; set; }

        /// <summary>
        /// Nullable, so an unset flag is dropped from the output instead of being written as false.
        /// The editor offers false as the default, and a set value maps to
        /// $.MFServer.VerifyVault.TakeVaultOffline.
        /// </summary>
        [DataMember(Name = "takeVaultOffline", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_TakeVaultOffline",
            DefaultValue = false
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.TakeVaultOffline")]
        public bool? TakeVaultOffline { get; set; }
    }
}
