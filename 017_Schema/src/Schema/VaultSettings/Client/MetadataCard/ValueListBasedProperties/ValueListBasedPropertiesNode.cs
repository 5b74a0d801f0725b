/*
 * Controls how value-list lookups appear on the metadata card through an item limit and a
 * filtering indicator flag, both under Common.DocumentPropertiesUI in the registry JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.ValueListBasedProperties
{
	[DataContract]
	public class ValueListBasedPropertiesNode
	{
		/// <summary>
		/// The integer editor proposes 50 items, but the property stays null until it is set, and
		/// null is omitted from the output.
		/// </summary>
		[DataMember(Name = "maxValueListItemsInLookupListing", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_ValueListBasedProperties_MaxValueListItemsInLookupListing", DefaultValue = 50)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.MaxValueListItemsInLookupListing")]
		public int? MaxValueListItemsInLookupListing { get; set; }

		[DataMember(Name = "canShowFilteringIndicatorInLookupControl", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_ValueListBasedProperties_CanShowFilteringIndicatorInLookupControl", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.CanShowFilteringIndicatorInLookupControl")]
		public bool? CanShowFilteringIndicatorInLookupControl { get; set; }
	}
}
