/*
 * Forms the search section of the vault settings. It holds nested nodes for custom mappings,
 * excluded object types, full-text search, limits and relevance, plus three active-index name
 * strings, a workaround flag and lists of index, facet and per-object-type optimization entries.
 * Scalar members map either to ServerJson under $.MFServer or to the root of IndexJson. Nested
 * nodes and list entries hold their own mappings. Several members require FullAdmin level to
 * change.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.CustomMappings;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.ExcludedObjectTypes;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.FullTextSearch;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Limits;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Faceting;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Optimization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search
{
    [DataContract]
    public class SearchNode
    {
        /// <summary>
        /// ShowWhen tests this member's own value. It passes when the value is truthy, is exactly
        /// '', false or 0, or has zero length, so any stored value, even an empty or false one,
        /// keeps the entry visible.
        /// </summary>
        [DataMember(Name = "customMappings", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings", ShowWhen = ".parent._children{.key == 'customMappings' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public CustomMappingsNode CustomMappings { get; set; } = null;

        [DataMember(Name = "excludedObjectTypes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ExcludedObjectTypes")]
        public ExcludedObjectTypesNode ExcludedObjectTypes { get; set; } = null;
        
        /// <summary>
        /// Changes need FullAdmin level. The same Security and Feature pair also appears on the
        /// three active index names and on indexes, while limits has only the Security attribute.
        /// </summary>
        [DataMember(Name = "fullTextSearch", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_FullTextSearch")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5664_IndexerSettings")]
        public FullTextSearchNode FullTextSearch { get; set; } = null;

        /// <summary>
        /// This string and the next two map to the root of IndexJson instead of ServerJson. Each is
        /// left out on write while it is null.
        /// </summary>
        [DataMember(Name = "activeMetadataIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ActiveMetadataIndex")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5664_IndexerSettings")]
        [JsonMapping("IndexJson", "$.ActiveMetadataIndex")]
        public string ActiveMetadataIndex { get; set; } = null;

        [DataMember(Name = "activeFiledataIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ActiveFiledataIndex")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5664_IndexerSettings")]
        [JsonMapping("IndexJson", "$.ActiveFiledataIndex")]
        public string ActiveFiledataIndex { get; set; } = null;

        [DataMember(Name = "activeCombinedIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ActiveCombinedIndex")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5664_IndexerSettings")]
        [JsonMapping("IndexJson", "$.ActiveCombinedIndex")]
        public string ActiveCombinedIndex { get; set; } = null;


        [DataMember(Name = "limits", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        public LimitsNode Limits { get; set; } = null;

        [DataMember(Name = "relevance", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance")]
        public RelevanceNode Relevance { get; set; } = null;

        /// <summary>
        /// Uses the same ShowWhen test as customMappings, keyed to its own name. The editor
        /// suggests true, but the property starts as null and is omitted until set, while an
        /// explicit false is still written.
        /// </summary>
        [DataMember(Name = "useWorkaroundForIssue104816", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_UseWorkaroundForIssue104816", DefaultValue = true, ShowWhen = ".parent._children{.key == 'useWorkaroundForIssue104816' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.UseWorkaroundForIssue104816")]
        public bool? UseWorkaroundForIssue104816 { get; set; } = null;

        /// <summary>
        /// Starts as an empty list, not null, so EmitDefaultValue false does not drop it and an
        /// empty indexes array is still written. The public setter lets callers replace the list.
        /// </summary>
        [DataMember(Name = "indexes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Indexes")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5664_IndexerSettings")]
        public List<IndexingNode> Indexes { get; set; } = new List<IndexingNode>();


        /// <summary>
        /// Stored under the key facetSources although the property is named Facets. With no setter,
        /// the list created here can be filled or emptied but not replaced outside a constructor.
        /// </summary>
        [DataMember(Name = "facetSources", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ChildName = "$$$__ChildLabel", ResourceIdPrefix = "Search_Facets")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.FullAdmin)]
        [Feature("F5426_SmartSearchFacets")]
        public List<FacetNode> Facets { get; } = new List<FacetNode>();

        /// <summary>
        /// Each entry maps to one element of $.MFServer.Metadata.ObjectTypes. The private setter
        /// keeps outside code from replacing the list, and an empty list is still written because
        /// it is not null.
        /// </summary>
        [DataMember(Name = "optimization", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Optimization")]
        public List<OptimizationNode> Optimization { get; private set; } = new List<OptimizationNode>();
    }
}
