/*
 * Describes the additional indexing options of one search index as a data-contract node that the
 * configuration editor displays. Each value is also mapped to a field of every entry in the
 * Indices array of the IndexJson source. Each property carries three strings that must agree: its
 * DataMember name, the key tested by its ShowWhen or HideWhen predicate, and its JsonMapping path.
 * The predicates walk the editor tree. One parent step reaches this node's entries, and a second
 * reaches the level holding serviceType, whose value 'SmartSearch' or 4 decides which of two
 * option groups is visible. Nested nodes cover plain text extraction, access control lists,
 * searches and indexed-data limits.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json;
using MFilesAPI;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.PlainTextExtraction;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.Searches;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.LimitsForIndexedData;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.AccessControlLists;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions
{
	/// <summary>
	/// Node for Additional options.
	/// </summary>
	[DataContract]
	public class AdditionalOptionsNode
	{
		/// <summary>
		/// Predicate fragment that, from a node, steps to its parent and matches a child keyed
		/// 'serviceType' whose value is the string 'SmartSearch' or the number 4, so both stored
		/// forms of the setting match. The attribute expressions in this class spell the same test
		/// out inline, so they must be edited separately from this constant.
		/// </summary>
		public const string JsPathSmartSearchPredicateForParent = ".parent" +
			"._children{.key == 'serviceType' && (" +
				" .value == 'SmartSearch'" +
				" || .value == 4 " +
			") }";

		/// <summary>
		/// The same serviceType test started two parent steps higher, so it searches three levels
		/// above the evaluated node. For example, from a node at depth 5 the serviceType child is
		/// sought under the node at depth 2.
		/// </summary>
		public const string JsPathSmartSearch = ".parent" +
			".parent" +
			JsPathSmartSearchPredicateForParent;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AdditionalOptionsNode()
		{
		}
		
		/// <summary>
		/// Shown only when the parent already has a 'predefinedIndexName' child whose value is
		/// truthy, an empty string, false, 0 or of zero length; a missing key hides the field. The
		/// key in the predicate must equal the DataMember Name, or the field never shows.
		/// </summary>
		[DataMember(Name = "predefinedIndexName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PredefinedIndexName",
			ShowWhen = 
				".parent" +
				"._children" +
					"{.key == 'predefinedIndexName' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].PredefinedIndexName"
		)]
		public string PredefinedIndexName { get; set; }

		/// <summary>
		/// Hidden in the editor but still serialized and mapped to GeneratedIndexName when
		/// non-null; a null value is omitted because EmitDefaultValue is false.
		/// </summary>
		[DataMember(Name = "generatedIndexName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Hidden = true
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].GeneratedIndexName"
		)]
		public string GeneratedIndexName { get; set; }

		/// <summary>
		/// Has no ShowWhen, so it is offered even when its key is absent, unlike most neighbours.
		/// Null is omitted from output, while 0 satisfies the editor's Min = 0 and is written.
		/// DefaultValue = 1 serves the editor only; a new instance holds null.
		/// </summary>
		[DataMember(Name = "partitionCount", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PartitionCount", Min = 0, DefaultValue = 1)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].PartitionCount"
		)]
		public int? PartitionCount { get; set; }

		/// <summary>
		/// Serialized as useLanguageAnalysis but mapped to the shorter UseLA field, so neither name
		/// can be derived from the other when renaming. Three-state: null leaves the setting out,
		/// while false and true are both written.
		/// </summary>
		[DataMember(Name = "useLanguageAnalysis", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_UseLanguageAnalysis",
			ShowWhen = 
				".parent" +
				"._children" +
					"{.key == 'useLanguageAnalysis' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].UseLA"
		)]
		public bool? UseLanguageAnalysis { get; set; }

		/// <summary>
		/// Integer options reuse the presence test of the booleans; the === 0 branch keeps a stored
		/// 0 visible, since 0 alone fails the truthy check. Min = 0 is an editor constraint; the
		/// setter accepts any int.
		/// </summary>
		[DataMember(Name = "minTermLength", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_MinTermLength", Min = 0, DefaultValue = 0,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'minTermLength' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].MinTermLength"
		)]
		public int? MinTermLength { get; set; }

		/// <summary>
		/// Plain bool rather than bool?: a new instance holds false, and with EmitDefaultValue =
		/// false a false value is left out of the output, so false and absent look the same in the
		/// serialized form. The === false branch keeps a stored false visible.
		/// </summary>
		[DataMember(Name = "singlePipeline", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SinglePipeline",
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'singlePipeline' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].SinglePipeline"
		)]
		public bool SinglePipeline { get; set; }

		/// <summary>
		/// DefaultValue = true is only the editor's proposal; the property has no initializer, so
		/// an instance built in code holds null until set.
		/// </summary>
		[DataMember(Name = "enableMetadataIndexing", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableMetadataIndexing", DefaultValue = true,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'enableMetadataIndexing' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableMetadataIndexing"
		)]
		public bool? EnableMetadataIndexing { get; set; }

		/// <summary>
		/// Independent of the metadata switch above: each maps to its own field in every Indices
		/// entry, so either can be set without the other.
		/// </summary>
		[DataMember(Name = "enableFiledataIndexing", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableFiledataIndexing", DefaultValue = true,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'enableFiledataIndexing' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableFiledataIndexing"
		)]
		public bool? EnableFiledataIndexing { get; set; }

		/// <summary>
		/// Count-based batch limit with an editor default of 1000 and an editor minimum of 0; null
		/// keeps the option out of the mapped entry.
		/// </summary>
		[DataMember(Name = "metadataIndexingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_MetadataIndexingBatchSize", Min = 0, DefaultValue = 1000,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'metadataIndexingBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].MetadataIndexingBatchSize"
		)]
		public int? MetadataIndexingBatchSize { get; set; }

		/// <summary>
		/// Same shape as the metadata batch size, but a separate field, so file and metadata
		/// batches can be sized differently.
		/// </summary>
		[DataMember(Name = "filedataIndexingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_FiledataIndexingBatchSize", Min = 0, DefaultValue = 1000,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'filedataIndexingBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].FiledataIndexingBatchSize"
		)]
		public int? FiledataIndexingBatchSize { get; set; }

		/// <summary>
		/// Kilobyte limit alongside the count limit above. The mapped field is spelled
		/// FiledataIndexingBatchSizeKB, with different casing from both the property and the
		/// DataMember name; the three strings are independent of each other.
		/// </summary>
		[DataMember(Name = "filedataIndexingBatchSizeKb", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_FiledataIndexingBatchSizeKb", Min = 0, DefaultValue = 1000,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'filedataIndexingBatchSizeKb' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].FiledataIndexingBatchSizeKB"
		)]
		public int? FiledataIndexingBatchSizeKb { get; set; }

		/// <summary>
		/// Editor default 100, one tenth of the 1000 proposed for the indexing batch sizes; null
		/// omits the value.
		/// </summary>
		[DataMember(Name = "objectDeletionBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ObjectDeletionBatchSize", Min = 0, DefaultValue = 100,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'objectDeletionBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].ObjectDeletionBatchSize"
		)]
		public int? ObjectDeletionBatchSize { get; set; }

		/// <summary>
		/// Non-nullable like SinglePipeline: the editor proposes true, but a new instance holds
		/// false, and false is not written because EmitDefaultValue is false.
		/// </summary>
		[DataMember(Name = "indexObjectData", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_IndexObjectData", DefaultValue = true,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'indexObjectData' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].IndexObjectData"
		)]
		public bool IndexObjectData { get; set; }

		/// <summary>
		/// Same non-nullable bool pattern as IndexObjectData, mapped to UseIndexedObjectData;
		/// nothing in this class ties the two values together.
		/// </summary>
		[DataMember(Name = "useIndexedObjectData", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_UseIndexedObjectData", DefaultValue = true,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'useIndexedObjectData' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].UseIndexedObjectData"
		)]
		public bool UseIndexedObjectData { get; set; }

		/// <summary>
		/// Nullable with editor default false: unlike the plain bools above, an explicit false is
		/// kept in output, because only null is the default for bool?.
		/// </summary>
		[DataMember(Name = "doNotSend", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DoNotSend", DefaultValue = false,
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'doNotSend' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].DoNotSend"
		)]
		public bool? DoNotSend { get; set; }
		
		/// <summary>
		/// Free text with no format check in this class. An empty string is still written and still
		/// passes ShowWhen through its === '' branch, while null is omitted.
		/// </summary>
		[DataMember(Name = "logPath", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_LogPath", 
			ShowWhen =
				".parent" +
				"._children" +
					"{.key == 'logPath' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"		
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].LogPath"
		)]
		public string LogPath { get; set; }

		/// <summary>
		/// First of the options hidden for SmartSearch. Inside the parent block, the first test
		/// looks one more level up for serviceType 'SmartSearch' or 4. The negated second test is
		/// true when this key is absent, and either test hides the field. Example: serviceType 4
		/// with the key set is hidden; another service type with the key set is shown.
		/// </summary>
		[DataMember(Name = "enableDreCompactDuringOptimizeVault", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableDreCompactDuringOptimizeVault", DefaultValue = true,
			HideWhen = ".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'enableDreCompactDuringOptimizeVault' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableDRECompactDuringOptimizeVault"
		)]
		public bool? EnableDreCompactDuringOptimizeVault { get; set; }

		/// <summary>
		/// The DataMember name keeps 'DRE' in capitals, unlike the optimize-vault option above, and
		/// the HideWhen key repeats that exact spelling. If either changes alone, the negated key
		/// test is always true and the field stays hidden.
		/// </summary>
		[DataMember(Name = "enableDRECompactAfterPropagatingDailyToMain", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableDRECompactAfterPropagatingDailyToMain", DefaultValue = true,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'enableDRECompactAfterPropagatingDailyToMain' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableDRECompactAfterPropagatingDailyToMain"
		)]
		public bool? EnableDreCompactAfterPropagatingDailyToMain { get; set; }

		/// <summary>
		/// String option with editor default "-". An empty string still counts as present for the
		/// HideWhen test, so clearing the text keeps the field visible for other service types.
		/// </summary>
		[DataMember(Name = "hyphenSeparators", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_HyphenSeparators", DefaultValue = "-",
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'hyphenSeparators' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].HyphenSeparators"
		)]
		public string HyphenSeparators { get; set; }

		/// <summary>
		/// The editor default is a long concatenated literal that only seeds the editor; the
		/// property itself starts null and follows the same SmartSearch-hiding rule.
		/// </summary>
		[DataMember(Name = "augmentSeparators", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_AugmentSeparators", DefaultValue = "!\"#$&'()*+,./:;<=>?@[\\]^`{|}~" + "\u007F" + "_%¤",
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'augmentSeparators' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].AugmentSeparators"
		)]
		public string AugmentSeparators { get; set; }

		/// <summary>
		/// Unlike the two separator options above, no DefaultValue is given to the editor;
		/// visibility follows the same SmartSearch-hiding predicate.
		/// </summary>
		[DataMember(Name = "diminishSeparators", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DiminishSeparators", 
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'diminishSeparators' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].DiminishSeparators"
		)]
		public string DiminishSeparators { get; set; }

		/// <summary>
		/// Blocking flag for transfers from main to change. Its opposite-direction counterpart
		/// follows and is stored separately.
		/// </summary>
		[DataMember(Name = "distributedTransferFromMainToChangeBlockingTransfer", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedTransferFromMainToChangeBlockingTransfer", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'distributedTransferFromMainToChangeBlockingTransfer' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].DistributedTransferFromMainToChangeBlockingTransfer"
		)]
		public bool? DistributedTransferFromMainToChangeBlockingTransfer { get; set; }

		/// <summary>
		/// Counterpart of the previous flag for the change-to-main direction. Both are three-state,
		/// so null leaves the mapped field out while false is written.
		/// </summary>
		[DataMember(Name = "distributedTransferFromChangeToMainBlockingTransfer", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedTransferFromChangeToMainBlockingTransfer", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'distributedTransferFromChangeToMainBlockingTransfer' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].DistributedTransferFromChangeToMainBlockingTransfer"
		)]
		public bool? DistributedTransferFromChangeToMainBlockingTransfer { get; set; }

		/// <summary>
		/// Editor default true, unlike the two blocking flags before it; like them, it is hidden
		/// for SmartSearch or when its key is absent.
		/// </summary>
		[DataMember(Name = "distributedTransferIntermediateSync", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_DistributedTransferIntermediateSync", DefaultValue = true,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'distributedTransferIntermediateSync' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].DistributedTransferIntermediateSync"
		)]
		public bool? DistributedTransferIntermediateSync { get; set; }

		/// <summary>
		/// Separate switch from EnableCombinedOutput below; each maps to its own field, and neither
		/// property constrains the other in this class.
		/// </summary>
		[DataMember(Name = "enableFullObjectCombinedOutput", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableFullObjectCombinedOutput", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'enableFullObjectCombinedOutput' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableFullObjectCombinedOutput"
		)]
		public bool? EnableFullObjectCombinedOutput { get; set; }

		/// <summary>
		/// Same hiding rule as the rest of this group; the predicate key 'enableCombinedOutput'
		/// must stay equal to the DataMember Name.
		/// </summary>
		[DataMember(Name = "enableCombinedOutput", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_EnableCombinedOutput", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'enableCombinedOutput' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].EnableCombinedOutput"
		)]
		public bool? EnableCombinedOutput { get; set; }

		/// <summary>
		/// Three-state flag: null omits ForceMainIndexAsTarget from each mapped entry, while false
		/// and true are written.
		/// </summary>
		[DataMember(Name = "forceMainIndexAsTarget", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ForceMainIndexAsTarget", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'forceMainIndexAsTarget' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].ForceMainIndexAsTarget"
		)]
		public bool? ForceMainIndexAsTarget { get; set; }

		/// <summary>
		/// Last option of the non-SmartSearch group; an option added to this group needs the same
		/// HideWhen shape with its own key substituted.
		/// </summary>
		[DataMember(Name = "forceSingleModeAfterRebuild", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ForceSingleModeAfterRebuild", DefaultValue = false,
			HideWhen =".parent{" +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } || !._children" +
					"{.key == 'forceSingleModeAfterRebuild' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}" +
			" }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].ForceSingleModeAfterRebuild"
		)]
		public bool? ForceSingleModeAfterRebuild { get; set; }

		/// <summary>
		/// Start of the SmartSearch-only group. ShowWhen uses &amp;&amp; where the previous group
		/// used || with a negation, so the field shows only when serviceType is 'SmartSearch' or 4
		/// and the key is present. Example: 'SmartSearch' without the key is hidden. As a plain
		/// bool, a false value is left out of the output.
		/// </summary>
		[DataMember(Name = "splitMFDs", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SplitMFDs", DefaultValue = false,
			ShowWhen =
				".parent{ " +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } " +
				"&& ._children" +
					"{.key == 'splitMFDs' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].SplitMFDs"
		)]
		public bool SplitMfds { get; set; }

		/// <summary>
		/// Editor default true; being nullable, an explicit false is written, unlike SplitMfds
		/// above.
		/// </summary>
		[DataMember(Name = "separateMetadataNode", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SeparateMetadataNode", DefaultValue = true,
			ShowWhen =
				".parent{ " +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } " +
				"&& ._children" +
					"{.key == 'separateMetadataNode' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].SeparateMetadataNode"
		)]
		public bool? SeparateMetadataNode { get; set; }

		/// <summary>
		/// Editor default 1048576, which is 1024 × 1024; only the editor uses it, and the property
		/// starts null.
		/// </summary>
		[DataMember(Name = "maxRecordLength", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_MaxRecordLength", Min = 0, DefaultValue = 1048576,
			ShowWhen =
				".parent{ " +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } " +
				"&& ._children" +
					"{.key == 'maxRecordLength' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].MaxRecordLength"
		)]
		public int? MaxRecordLength { get; set; }

		/// <summary>
		/// Unlike MaxRecordLength, no DefaultValue is set for the editor; it shares the
		/// SmartSearch-only visibility of this group.
		/// </summary>
		[DataMember(Name = "recordSegmentSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_RecordSegmentSize", Min = 0, 
			ShowWhen =
				".parent{ " +
				".parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } " +
				"&& ._children" +
					"{.key == 'recordSegmentSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }"
		)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].RecordSegmentSize"
		)]
		public int? RecordSegmentSize { get; set; }

		/// <summary>
		/// Hidden in the editor and given no JsonMapping on the property itself; it is still
		/// serialized under 'plainTextExtraction' when non-null.
		/// </summary>
		[DataMember(Name = "plainTextExtraction", EmitDefaultValue = false, Order = 99)]		
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", Hidden = true, ResourceIdPrefix = "Indexing_PlainTextExtraction"
		)]
		public PlainTextExtractionNode PlainTextExtraction { get; set; }

		/// <summary>
		/// Uses || inside the parent block, so it is shown whenever serviceType is 'SmartSearch' or
		/// 4, and for other service types only if the key is already present. The property itself
		/// has no JsonMapping.
		/// </summary>
		[DataMember(Name = "accessControlLists", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_AccessControlLists",
			ShowWhen =
				".parent" +
				"{ .parent" +
				"._children" +
					"{.key == 'serviceType' && (" +
						" .value == 'SmartSearch'" +
						" || .value == 4 " +
					") } " +
				"|| " +
				"._children" +
					"{.key == 'accessControlLists' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }"
		)]
		public AccessControlListsNode AccessControlLists { get; set; }

		/// <summary>
		/// No visibility condition, so the editor offers it regardless of service type or key
		/// presence; null is omitted from output.
		/// </summary>
		[DataMember(Name = "searches", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_Searches"
		)]
		public SearchesNode Searches { get; set; }

		/// <summary>
		/// Like Searches, it has no visibility condition and is left out of output while null.
		/// </summary>
		[DataMember(Name = "limitsForIndexedData", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_LimitsForIndexedData"
		)]
		public LimitsForIndexedDataNode LimitsForIndexedData { get; set; }

		/// <summary>
		/// Starts as an empty list rather than null, so EmitDefaultValue = false does not drop it,
		/// because only null is the default for a list. The ShowWhen branch .value.length === 0
		/// keeps an empty array visible in the editor.
		/// </summary>
		[DataMember(Name = "propertyDefsAsFileFields", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor
		(
			Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_PropertyDefsAsFileFields",
			ShowWhen = 
				".parent" +
				"._children" +
					"{.key == 'propertyDefsAsFileFields' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonMapping(
			"IndexJson",
			"$.Indices[*].PropertyDefsAsFileFields"
		)]
		public List<MFIdentifier> PropertyDefsAsFileFields { get; set; } = new List<MFIdentifier>();
	}
}
