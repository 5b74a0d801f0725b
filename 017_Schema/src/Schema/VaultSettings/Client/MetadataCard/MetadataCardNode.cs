/*
 * Collects the client's metadata card settings. Nullable flags map either under MFShell or under
 * Common.DocumentPropertiesUI in the registry JSON, and five nested nodes cover automatic filling,
 * hidden properties, prefilling, value-list lookups and warnings. Every member uses Order 99, so
 * data contract serialization writes them in alphabetical order of their data member names. The
 * nested nodes have no mapping of their own and are omitted when null; their members carry the
 * registry paths.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard
{
	using AutomaticPropertyFilling;
	using HiddenProperties;
	using PropertyPrefilling;
	using ValueListBasedProperties;
	using Warnings;

	[DataContract]
	public class MetadataCardNode
	{
		/// <summary>
		/// The editor default is BoolOrNotSet.NotSet instead of a plain true or false, while the
		/// property itself is a nullable bool that is omitted when null.
		/// </summary>
		[DataMember(Name = "doNotShowMetadataInBottomPane", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_DoNotShowMetadataInBottomPane", DefaultValue = BoolOrNotSet.NotSet)]
		[JsonMapping("RegistryJson", "$.MFShell.MetadataPositionOverride.DoNotShowMetadataInBottomPane")]
		public bool? DoNotShowMetadataInBottomPane { get; set; }

		/// <summary>
		/// Mapped under MFShell like the flag above, while all the flags that follow use
		/// Common.DocumentPropertiesUI.
		/// </summary>
		[DataMember(Name = "enableSingleMetadataPopupMode", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_EnableSingleMetadataPopupMode", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.MFShell.EnableSingleMetadataPopupMode")]
		public bool? EnableSingleMetadataPopupMode { get; set; }

		[DataMember(Name = "appendCurrentUserToMonitoredByList", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AppendCurrentUserToMonitoredByList", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.AppendCurrentUserToMonitoredByList")]
		public bool? AppendCurrentUserToMonitoredByList { get; set; }

		/// <summary>
		/// This carries no mapping itself; when it is null, the whole node, with all its settings,
		/// is omitted from the output.
		/// </summary>
		[DataMember(Name = "automaticPropertyFilling", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_AutomaticPropertyFilling")]
		public AutomaticPropertyFillingNode AutomaticPropertyFilling { get; set; }

		/// <summary>
		/// A nested node of its own type; like the other nested nodes, it is omitted when null.
		/// </summary>
		[DataMember(Name = "hiddenProperties", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_HiddenProperties")]
		public HiddenPropertiesNode HiddenProperties { get; set; }

		[DataMember(Name = "hideDefaultPropertyOfObjectType", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_HideDefaultPropertyOfObjectType", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.HideDefaultPropertyOfObjectType")]
		public bool? HideDefaultPropertyOfObjectType { get; set; }

		[DataMember(Name = "propertyPrefilling", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_PropertyPrefilling")]
		public PropertyPrefillingNode PropertyPrefilling { get; set; }

		/// <summary>
		/// The editor default is false; like every flag here, it stays null, and is not written,
		/// until it is set.
		/// </summary>
		[DataMember(Name = "showRawAssignedToAndCompletedBy", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_ShowRawAssignedToAndCompletedBy", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.ShowRawAssignedToAndCompletedBy")]
		public bool? ShowRawAssignedToAndCompletedBy { get; set; }

		[DataMember(Name = "suggestImmediateCheckInForMultiFileDocuments", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_SuggestImmediateCheckInForMultiFileDocuments", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.SuggestImmediateCheckInForMultiFileDocuments")]
		public bool? SuggestImmediateCheckInForMultiFileDocuments { get; set; }

		/// <summary>
		/// Unlike the other flags here, this one declares no editor default value.
		/// </summary>
		[DataMember(Name = "useValueSuggestions", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_UseValueSuggestions")]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.UseValueSuggestions")]
		public bool? UseValueSuggestions { get; set; }

		/// <summary>
		/// Holds the lookup listing limit and the filtering indicator settings in a node of their
		/// own.
		/// </summary>
		[DataMember(Name = "valueListBasedProperties", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_ValueListBasedProperties")]
		public ValueListBasedPropertiesNode ValueListBasedProperties { get; set; }

		[DataMember(Name = "warnings", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_Warnings")]
		public WarningsNode Warnings { get; set; }
	}
}
