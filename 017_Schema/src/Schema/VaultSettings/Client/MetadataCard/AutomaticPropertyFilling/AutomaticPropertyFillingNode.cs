/*
 * Configures automatic filling of metadata card properties with five nullable flags and three
 * property definition lists, all mapped under Common.AutoFillingOfProperties in the registry JSON.
 * The flags carry Order 1 to 5, so they serialize ahead of the lists. The lists share Order 99 and
 * so fall back to alphabetical order by data member name. The lists hold MFIdentifier values
 * picked in the editor, and each is converted for the registry by MFIdentifierToStringIdMapper.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.AutomaticPropertyFilling
{
	[DataContract]
	public class AutomaticPropertyFillingNode
	{
		/// <summary>
		/// Each flag defaults to true in the editor but stays null until it is set, and null is
		/// omitted when serialized.
		/// </summary>
		[DataMember(Name = "enabled", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_Enabled", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.Enabled")]
		public bool? Enabled { get; set; }

		/// <summary>
		/// Order 2 places this directly after enabled in the serialized output, whatever its name.
		/// </summary>
		[DataMember(Name = "askForConfirmation", EmitDefaultValue = false, Order = 2)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_AskForConfirmation", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.AskForConfirmation")]
		public bool? AskForConfirmation { get; set; }

		[DataMember(Name = "autoFillEmptyFieldsOnly", EmitDefaultValue = false, Order = 3)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_AutoFillEmptyFieldsOnly", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.AutoFillEmptyFieldsOnly")]
		public bool? AutoFillEmptyFieldsOnly { get; set; }

		[DataMember(Name = "autoFillLookupsOnly", EmitDefaultValue = false, Order = 4)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_AutoFillLookupsOnly", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.AutoFillLookupsOnly")]
		public bool? AutoFillLookupsOnly { get; set; }

		[DataMember(Name = "useAppendWithMultiSelectLookups", EmitDefaultValue = false, Order = 5)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_UseAppendWithMultiSelectLookups", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.UseAppendWithMultiSelectLookups")]
		public bool? UseAppendWithMultiSelectLookups { get; set; }

		/// <summary>
		/// The list starts empty and has a private setter, so code outside the class can change its
		/// contents but cannot replace it. EmitDefaultValue drops only a null list, not an empty
		/// one.
		/// </summary>
		[DataMember(Name = "excludedPropertyDefs", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs")]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.ExcludedPropertyDefs")]
		[JsonValueMapper(typeof(MFIdentifierToStringIdMapper), "RegistryJson")]
		public List<MFIdentifier> ExcludedPropertyDefs { get; private set; } = new List<MFIdentifier>();

		/// <summary>
		/// Same shape as ExcludedPropertyDefs but for source property definitions; ChildName labels
		/// each item in the editor.
		/// </summary>
		[DataMember(Name = "excludedSourcePropertyDefs", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs")]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.ExcludedSourcePropertyDefs")]
		[JsonValueMapper(typeof(MFIdentifierToStringIdMapper), "RegistryJson")]
		public List<MFIdentifier> ExcludedSourcePropertyDefs { get; private set; } = new List<MFIdentifier>();

		/// <summary>
		/// Mirrors the two excluded lists, except that its editor attribute sets no ChildName.
		/// </summary>
		[DataMember(Name = "includedPropertyDefs", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling_IncludedPropertyDefs")]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonMapping("RegistryJson", "$.Common.AutoFillingOfProperties.IncludedPropertyDefs")]
		[JsonValueMapper(typeof(MFIdentifierToStringIdMapper), "RegistryJson")]
		public List<MFIdentifier> IncludedPropertyDefs { get; private set; } = new List<MFIdentifier>();
	}
}
