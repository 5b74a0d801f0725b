/*
 * Declares the query-time search options of an index as nullable values plus one identifier list,
 * each mapped into every element of the Indices array of the IndexJson document. The editor shows
 * QueryTimeoutMs always. Every other field uses the present-value rule: it looks up the parent's
 * child under the field's own serialized key and passes for truthy values or '', false, 0 and
 * zero-length values. Null values are not serialized, so only settings given a value reach the
 * output. The list starts empty and is still written.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.Searches
{
	/// <summary>
	/// Every member shares Order 99, so Order does not rank them against each other;
	/// DataContractSerializer then orders equal-Order members alphabetically.
	/// </summary>
	[DataContract]
	public class SearchesNode
	{
		/// <summary>
		/// The default of 15000 milliseconds is 15 seconds. Min 0 permits zero.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_QueryTimeoutMs",
				DefaultValue = 15000,
				Min = 0
			),
			DataMember(Name = "queryTimeoutMs", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].QueryTimeoutMS")]
		public int? QueryTimeoutMs { get; set; }

		/// <summary>
		/// The key in ShowWhen must match the DataMember Name exactly, or the lookup finds no child
		/// to test.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxValuesPerFacet",
				Min = 0,
				DefaultValue = 20,
				ShowWhen = ".parent._children{.key == 'maxValuesPerFacet' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxValuesPerFacet", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxValuesPerFacet")]
		public int? MaxValuesPerFacet { get; set; }

		/// <summary>
		/// For a nullable bool only null counts as the default. Null is omitted, while an explicit
		/// false is written and also passes the visibility test.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UseTotalResults",
				DefaultValue = false,
				ShowWhen = ".parent._children{.key == 'useTotalResults' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "useTotalResults", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UseTotalResults")]
		public bool? UseTotalResults { get; set; }

		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UseCombinedRelevanceSort",
				DefaultValue = false,
				ShowWhen = ".parent._children{.key == 'useCombinedRelevanceSort' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "useCombinedRelevanceSort", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UseCombinedRelevanceSort")]
		public bool? UseCombinedRelevanceSort { get; set; }

		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_LegacyAnalysisModeForPhrases",
				DefaultValue = false,
				ShowWhen = ".parent._children{.key == 'legacyAnalysisModeForPhrases' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "legacyAnalysisModeForPhrases", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].LegacyAnalysisModeForPhrases")]
		public bool? LegacyAnalysisModeForPhrases { get; set; }

		/// <summary>
		/// The DataMember Name and the ShowWhen key both start with an upper-case P, unlike the
		/// other keys. The two must change together because the test compares keys as text.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_PhrasifyTermsContainingHyphensAndWildcards",
				DefaultValue = true,
				ShowWhen = ".parent._children{.key == 'PhrasifyTermsContainingHyphensAndWildcards' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "PhrasifyTermsContainingHyphensAndWildcards", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].PhrasifyTermsContainingHyphensAndWildcards")]
		public bool? PhrasifyTermsContainingHyphensAndWildcards { get; set; }

		/// <summary>
		/// The editor default is false. An explicit false stays in the output and keeps the field
		/// shown.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_ForceOnlySpecificObjectTypesSearchedSeparately",
				DefaultValue = false,
				ShowWhen = ".parent._children{.key == 'forceOnlySpecificObjectTypesSearchedSeparately' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "forceOnlySpecificObjectTypesSearchedSeparately", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].ForceOnlySpecificObjectTypesSearchedSeparately")]
		public bool? ForceOnlySpecificObjectTypesSearchedSeparately { get; set; }

		/// <summary>
		/// Same pattern as the field above, keyed lookOtherObjectTypesAfterPrimaryObjectTypes in
		/// both the rule and the DataMember.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_LookOtherObjectTypesAfterPrimaryObjectTypes",
				DefaultValue = false,
				ShowWhen = ".parent._children{.key == 'lookOtherObjectTypesAfterPrimaryObjectTypes' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "lookOtherObjectTypesAfterPrimaryObjectTypes", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].LookOtherObjectTypesAfterPrimaryObjectTypes")]
		public bool? LookOtherObjectTypesAfterPrimaryObjectTypes { get; set; }

		/// <summary>
		/// The editor offers true, but the property starts null, so nothing is written until a
		/// value is set.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UseSynonymSearch",
				DefaultValue = true,
				ShowWhen = ".parent._children{.key == 'useSynonymSearch' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "useSynonymSearch", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UseSynonymSearch")]
		public bool? UseSynonymSearch { get; set; }

		/// <summary>
		/// The mapping path ends in MaxThreadCountQueryAllOTs, so the stored key differs from both
		/// the property name and the serialized name. Min 1 rules out zero threads; the editor
		/// default is 4.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxThreadCountQueryAllObjectTypes",
				DefaultValue = 4,
				Min = 1,
				ShowWhen = ".parent._children{.key == 'maxThreadCountQueryAllObjectTypes' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxThreadCountQueryAllObjectTypes", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxThreadCountQueryAllOTs")]
		public int? MaxThreadCountQueryAllObjectTypes { get; set; }

		/// <summary>
		/// Min 0 and an editor default of 50000; null leaves the key out of the output.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxResultsWithMixedPureDbConditions",
				Min = 0,
				DefaultValue = 50000,
				ShowWhen = ".parent._children{.key == 'maxResultsWithMixedPureDbConditions' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxResultsWithMixedPureDbConditions", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxResultsWithMixedPureDBConditions")]
		public int? MaxResultsWithMixedPureDbConditions { get; set; }

		/// <summary>
		/// The default 0 is accepted by the visibility test through its === 0 case, so the field
		/// stays visible at zero.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MultiplierForMaxResults",
				DefaultValue = 0,
				Min = 0,
				ShowWhen = ".parent._children{.key == 'multiplierForMaxResults' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "multiplierForMaxResults", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MultiplierForMaxResults")]
		public int? MultiplierForMaxResults { get; set; }

		/// <summary>
		/// Same bounds and visibility rule as MultiplierForMaxResults: default 0 and Min 0.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_SurplusForMaxResults",
				DefaultValue = 0,
				Min = 0,
				ShowWhen = ".parent._children{.key == 'surplusForMaxResults' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "surplusForMaxResults", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].SurplusForMaxResults")]
		public int? SurplusForMaxResults { get; set; }

		/// <summary>
		/// MFObjType marks the identifiers as object types, with AllowEmpty set. The list is
		/// initialised non-null, so an empty list is still serialized, and because its length is
		/// zero it still passes the ShowWhen test.
		/// </summary>
		[
			MFObjType(AllowEmpty = true),
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_ObjectTypesSearchedSeparately",
				ShowWhen = ".parent._children{.key == 'objectTypesSearchedSeparately' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(
				Name = "objectTypesSearchedSeparately",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].ObjectTypesSearchedSeparately")]
		public List<MFIdentifier> ObjectTypesSearchedSeparately { get; set; } = new List<MFIdentifier>();
	}
}
