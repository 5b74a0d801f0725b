/*
 * Groups the proximity search settings that IdolOptionsNode shows under its proximitySearch entry:
 * a term limit, a field scope flag with its field name, a generic flag and two boosts. Every
 * property maps to a same-named field in each $.Indices[*] entry of IndexJson, so this grouping
 * does not appear in that target. All property types are nullable and EmitDefaultValue is false,
 * so unset values are omitted instead of written as null.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.ProximitySearch
{
	[DataContract]
	public class ProximitySearchNode
	{
		/// <summary>
		/// The editor limits the term count to 0..10 and proposes 5.
		/// </summary>
		[DataMember(Name = "proximitySearchMaxTerms", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchMaxTerms", DefaultValue = 5, Min = 0, Max = 10)]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchMaxTerms")]
		public int? ProximitySearchMaxTerms { get; set; }

		[DataMember(Name = "proximitySearchFieldScope", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchFieldScope", DefaultValue = false)]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchFieldScope")]
		public bool? ProximitySearchFieldScope { get; set; }

		/// <summary>
		/// The editor proposes the literal "DRETITLE_PV0", and no show rule ties this field to
		/// ProximitySearchFieldScope.
		/// </summary>
		[DataMember(Name = "proximitySearchFieldName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchFieldName", DefaultValue = "DRETITLE_PV0")]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchFieldName")]
		public string ProximitySearchFieldName { get; set; }

		[DataMember(Name = "proximitySearchGeneric", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchGeneric", DefaultValue = false)]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchGeneric")]
		public bool? ProximitySearchGeneric { get; set; }

		/// <summary>
		/// Both boosts accept integers from 0 to 10000 and default to 0.
		/// </summary>
		[DataMember(Name = "proximitySearchBoostWithinFieldScopeX100", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchBoostWithinFieldScopeX100", DefaultValue = 0, Min = 0, Max = 10000)]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchBoostWithinFieldScopeX100")]
		public int? ProximitySearchBoostWithinFieldScopeX100 { get; set; }

		[DataMember(Name = "proximitySearchBoostGenericX100", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearchBoostGenericX100", DefaultValue = 0, Min = 0, Max = 10000)]
		[JsonMapping("IndexJson", "$.Indices[*].ProximitySearchBoostGenericX100")]
		public int? ProximitySearchBoostGenericX100 { get; set; }
	}
}
