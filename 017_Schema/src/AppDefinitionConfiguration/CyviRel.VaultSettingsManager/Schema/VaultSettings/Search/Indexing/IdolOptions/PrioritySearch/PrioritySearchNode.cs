/*
 * Groups the priority search settings, a flag and three integer boosts for title, metadata and
 * file data, which IdolOptionsNode shows under its prioritySearch entry. Each setting maps to a
 * flat field of every $.Indices[*] entry in IndexJson, and the nullable types with
 * EmitDefaultValue = false keep unset values out of the serialized output.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.PrioritySearch
{
	[DataContract]
	public class PrioritySearchNode
	{
		[DataMember(Name = "prioritySearch", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PrioritySearch", DefaultValue = false)]
		[JsonMapping("IndexJson", "$.Indices[*].PrioritySearch")]
		public bool? PrioritySearch { get; set; }
		
		/// <summary>
		/// Each boost is an integer from 0 to 10000 with an editor default of 0, and no show rule
		/// ties the boosts to the PrioritySearch flag.
		/// </summary>
		[DataMember(Name = "prioritySearchBoostTitleX100", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PrioritySearchBoostTitleX100", DefaultValue = 0, Min = 0, Max = 10000)]
		[JsonMapping("IndexJson", "$.Indices[*].PrioritySearchBoostTitleX100")]
		public int? PrioritySearchBoostTitleX100 { get; set; }

		[DataMember(Name = "prioritySearchBoostMetadataX100", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PrioritySearchBoostMetadataX100", DefaultValue = 0, Min = 0, Max = 10000)]
		[JsonMapping("IndexJson", "$.Indices[*].PrioritySearchBoostMetadataX100")]
		public int? PrioritySearchBoostMetadataX100 { get; set; }

		[DataMember(Name = "prioritySearchBoostFiledataX100", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PrioritySearchBoostFiledataX100", DefaultValue = 0, Min = 0, Max = 10000)]
		[JsonMapping("IndexJson", "$.Indices[*].PrioritySearchBoostFiledataX100")]
		public int? PrioritySearchBoostFiledataX100 { get; set; }
	}
}
