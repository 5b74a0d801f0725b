/*
 * Holds two metadata-card warning switches, each mapped to its own key under
 * Common.DocumentPropertiesUI in the RegistryJson target.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.Warnings
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Runtime.Serialization;

    [DataContract]
    public class WarningsNode
    {
        /// <summary>
        /// Nullable, so an unset value is omitted on serialization; the editor pre-fills false.
        /// </summary>
        [DataMember(Name = "showNoFullControlWarning", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_MetadataCard_Warnings_ShowNoFullControlWarning",
            DefaultValue = false
        )]
        [JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.ShowNoFullControlWarning")]
        public bool? ShowNoFullControlWarning { get; set; }

        /// <summary>
        /// Flags value: a new node starts with Read, Edit and ChangePermissions combined.
        /// EmitDefaultValue false compares against the enum's zero value, not this initializer, so
        /// only a zero value is left out of the serialized data.
        /// </summary>
        [DataMember(Name = "showLosingIndividualAccessesWarning", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_MetadataCard_Warnings_ShowLosingIndividualAccessesWarning"
        )]
        [JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.ShowLosingIndividualAccessesWarning")]
        public LostObjectAccessWarningFlags ShowLosingIndividualAccessesWarning { get; set; } =
        LostObjectAccessWarningFlags.Read | LostObjectAccessWarningFlags.Edit | LostObjectAccessWarningFlags.ChangePermissions;
    }
}
