/*
 * Describes the client metadata-card settings for hidden properties as a data contract whose
 * members are shown in the configuration editor and mapped into the RegistryJson target under
 * Common.DocumentPropertiesUI.HiddenProperties. Each member carries three layers of attributes:
 * DataMember for serialization, the editor attribute for how an administrator edits it, and
 * JsonMapping for where the value lands. Both lists hold property-definition identifiers and start
 * empty, so callers can add to them without a null check.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.HiddenProperties
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class HiddenPropertiesNode
    {
        /// <summary>
        /// Order 2 places this between the hidden list (Order 1) and the visible list (Order 3)
        /// when serialized, whatever the declaration order. A null value leaves the member out, and
        /// the editor offers 0.
        /// </summary>
        [DataMember(Name = "maximumAllowedValuesInMultiSelectLookup", EmitDefaultValue = false, Order = 2)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_MetadataCard_HiddenProperties_MaximumAllowedValuesInMultiSelectLookup",
            DefaultValue = 0
        )]
        [JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.HiddenProperties.MaximumAllowedValuesInMultiSelectLookup")]
        public int? MaximumAllowedValuesInMultiSelectLookup { get; set; }

        [DataMember(Name = "alwaysHiddenPropertyDefs", EmitDefaultValue = false, Order = 1)]
        [MFPropertyDef(
            AllowEmpty = true
        )]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs"
        )]
        [JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.HiddenProperties.AlwaysHiddenPropertyDefs")]
        public List<MFIdentifier> AlwaysHiddenPropertyDefs { get; private set; } = new List<MFIdentifier>();

        [DataMember(Name = "alwaysVisiblePropertyDefs", EmitDefaultValue = false, Order = 3)]
        [MFPropertyDef(
            AllowEmpty = true
        )]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs"
        )]
        [JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.HiddenProperties.AlwaysVisiblePropertyDefs")]
        public List<MFIdentifier> AlwaysVisiblePropertyDefs { get; private set; } = new List<MFIdentifier>();
    }
}
