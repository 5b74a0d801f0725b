/*
 * Describes the indexing options for one search index as a data-contract node that the
 * configuration editor shows and that maps, property by property, into the "IndexJson" target.
 * Each scalar property has a serialized name, an editor definition with label resources, defaults,
 * ranges and show or hide rules, and a JSONPath under $.Indices[*], which applies to every element
 * of the Indices array. The proximity and priority sub-nodes have no mapping of their own, so
 * their fields sit flat beside these ones in each index entry. The search cluster list maps item
 * by item to SearchDAHs.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.ProximitySearch;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.PrioritySearch;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.SearchClusters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions
{
	/// <summary>
	/// Every member uses Order = 99 and EmitDefaultValue = false. With equal Order values, the data
	/// contract serializer falls back to ordering members alphabetically by name, and null values
	/// are left out rather than written as null.
	/// </summary>
	[DataContract]
	public class IdolOptionsNode
	{
		/// <summary>
		/// The enum is not nullable, so with EmitDefaultValue = false its default value 0 is never
		/// written. The V10 default applies only in the editor, and the later show and hide rules
		/// compare this value with 'V10' and 0.
		/// </summary>
		[DataMember(Name = "idolVersion", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_IdolVersion", DefaultValue = IdolVersion.V10)]
		[JsonMapping("IndexJson", "$.Indices[*].IDOLVersion")]
		public IdolVersion IdolVersion { get; set; }

		[DataMember(Name = "idolServerHost", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_IdolServerHost", DefaultValue = "localhost")]
		[JsonMapping("IndexJson", "$.Indices[*].IDOLServerHost")]
		public string IdolServerHost { get; set; }

		/// <summary>
		/// The ports are nullable, so an unset port is omitted. The editor limits input to
		/// 1..65535, which are the non-zero TCP port numbers, and proposes 9000 here and 9001 for
		/// the indexing port.
		/// </summary>
		[DataMember(Name = "idolServerAciPort", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_IdolServerAciPort", DefaultValue = 9000, Min = 1, Max = 65535)]
		[JsonMapping("IndexJson", "$.Indices[*].IDOLServerACIPort")]
		public int? IdolServerAciPort { get; set; }
		
		[DataMember(Name = "idolServerIndexingPort", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_IdolServerIndexingPort", DefaultValue = 9001, Min = 1, Max = 65535)]
		[JsonMapping("IndexJson", "$.Indices[*].IDOLServerIndexingPort")]
		public int? IdolServerIndexingPort { get; set; }

		/// <summary>
		/// HideWhen reads the sibling idolVersion entry and hides this field whenever that value is
		/// anything other than 'V10'.
		/// </summary>
		[DataMember(Name = "distributedAciPort", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedAciPort", Min = 1, Max = 65535, HideWhen = ".parent._children{.key == 'idolVersion' && .value != 'V10' }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedACIPort")]
		public int? DistributedAciPort { get; set; }

		/// <summary>
		/// This is the reverse of the previous rule: the field is shown only when idolVersion is
		/// neither 'V10' nor 0. A stored 0 or V10 therefore keeps both the DAH and DIH ports
		/// hidden.
		/// </summary>
		[DataMember(Name = "distributedAciPortForDah", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedAciPortForDah", Min = 1, Max = 65535, ShowWhen = ".parent._children{.key == 'idolVersion' && .value != 'V10' && .value != 0 }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedACIPortForDAH")]
		public int? DistributedAciPortForDah { get; set; }
		
		[DataMember(Name = "distributedAciPortForDih", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedAciPortForDih", Min = 1, Max = 65535, ShowWhen = ".parent._children{.key == 'idolVersion' && .value != 'V10' && .value != 0 }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedACIPortForDIH")]
		public int? DistributedAciPortForDih { get; set; }

		[DataMember(Name = "distributedIndexingPort", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedIndexingPort", Min = 1, Max = 65535)]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedIndexingPort")]
		public int? DistributedIndexingPort { get; set; }

		/// <summary>
		/// This ShowWhen tests the field's own entry and is true for any truthy value and for '',
		/// false, 0 or an empty value. The field therefore shows only when its entry already holds
		/// something, and the same pattern repeats for the batch sizes, OEM key, security type and
		/// both search sub-nodes.
		/// </summary>
		[DataMember(Name = "distributedIndexPropagationThreshold", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedIndexPropagationThreshold", DefaultValue = 1000, Min = 0, ShowWhen = ".parent._children{.key == 'distributedIndexPropagationThreshold' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedIndexPropagationThreshold")]
		public int? DistributedIndexPropagationThreshold { get; set; }

		/// <summary>
		/// Batch sizes accept 0 upward with no maximum; the editor proposes 500 here and 1000 for
		/// the reverse direction.
		/// </summary>
		[DataMember(Name = "distributedTransferFromMainToChangeBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedTransferFromMainToChangeBatchSize", DefaultValue = 500, Min = 0, ShowWhen = ".parent._children{.key == 'distributedTransferFromMainToChangeBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedTransferFromMainToChangeBatchSize")]
		public int? DistributedTransferFromMainToChangeBatchSize { get; set; }

		[DataMember(Name = "distributedTransferFromChangeToMainBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedTransferFromChangeToMainBatchSize", DefaultValue = 1000, Min = 0, ShowWhen = ".parent._children{.key == 'distributedTransferFromChangeToMainBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("IndexJson", "$.Indices[*].DistributedTransferFromChangeToMainBatchSize")]
		public int? DistributedTransferFromChangeToMainBatchSize { get; set; }

		[DataMember(Name = "oemKeyEncrypted", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_OemKeyEncrypted", ShowWhen = ".parent._children{.key == 'oemKeyEncrypted' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}")]
		[JsonMapping("IndexJson", "$.Indices[*].OEMKeyEncrypted")]
		public string OemKeyEncrypted { get; set; }

		[DataMember(Name = "securityType", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SecurityType", DefaultValue = "MF_V4", ShowWhen = ".parent._children{.key == 'securityType' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}")]
		[JsonMapping("IndexJson", "$.Indices[*].SecurityType")]
		public string SecurityType { get; set; }
		

		/// <summary>
		/// There is no JsonMapping here, because the nested node's own properties map straight to
		/// $.Indices[*] fields, so this nesting exists only in the schema and the editor.
		/// </summary>
		[DataMember(Name = "proximitySearch", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ProximitySearch", ShowWhen = ".parent._children{.key == 'proximitySearch' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}")]
		public ProximitySearchNode ProximitySearch { get; set; }
		
		[DataMember(Name = "prioritySearch", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PrioritySearch", ShowWhen = ".parent._children{.key == 'prioritySearch' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}")]
		public PrioritySearchNode PrioritySearch { get; set; }

		/// <summary>
		/// Each item maps to one SearchDAHs entry of every index. The initializer gives a newly
		/// constructed node an empty list instead of null, and ChildName supplies each item's
		/// label.
		/// </summary>
		[DataMember(Name = "searchClusters", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ChildName = "$$$__ChildLabel", ResourceIdPrefix = "Indexing_SearchClusters")]
		public List<SearchClusterNode> SearchClusters { get; set; } = new List<SearchClusterNode>();
			
	}
}
