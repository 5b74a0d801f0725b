/*
 * Holds thirteen numeric search and listing limits, each an int? bound to a key of the same name
 * directly under $.MFServer in ServerJson. The members are independent of one another, and all
 * share Order 99 and EmitDefaultValue = false. Each DefaultValue on an editor attribute is an
 * editor setting only; no property is initialized, so a new LimitsNode has every limit null and
 * serializes none of them.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Limits
{
    [DataContract()]
    public class LimitsNode
    {
        #region Maximum results count for document listing
        /// <summary>
        /// A stored 0 is still written, because the default of int? is null, not 0; only an unset
        /// value is dropped.
        /// </summary>
        [DataMember(Name = "maxResultsCountForDocumentListing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForDocumentListing", DefaultValue = 500)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForDocumentListing", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForDocumentListing { get; set; }
        #endregion Maximum results count for document listing
        #region Maximum free property values in conditions with a print/test feature
        /// <summary>
        /// This and the next member form a pair for free property values, with editor defaults 300
        /// and 20; the value list item pair further down repeats the same 300 and 20 split.
        /// </summary>
        [DataMember(Name = "maxFreePropertyValuesForTestEachValue", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxFreePropertyValuesForTestEachValue", DefaultValue = 300)]
        [JsonMapping("ServerJson", "$.MFServer.MaxFreePropertyValuesForTestEachValue", JsonListMappingMode.NO_CHANGE)]
        public int? MaxFreePropertyValuesForTestEachValue { get; set; }
        #endregion Maximum free property values in conditions with a print/test feature
        #region Maximum free property values to test if there are enough Conditions when using print/test feature
        [DataMember(Name = "maxFreePropertyValuesWhenEnoughConditionsForTestEachValue", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue", DefaultValue = 20)]
        [JsonMapping("ServerJson", "$.MFServer.MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue", JsonListMappingMode.NO_CHANGE)]
        public int? MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue { get; set; }
        #endregion Maximum free property values to test if there are enough Conditions when using print/test feature
        #region Maximum number of objects to be saved by the folder feature
        /// <summary>
        /// Nothing in this class checks range, so a negative or zero count is kept exactly as
        /// entered.
        /// </summary>
        [DataMember(Name = "forcedMaxFolderObjectsCountToQuery", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_ForcedMaxFolderObjectsCountToQuery", DefaultValue = 10000)]
        [JsonMapping("ServerJson", "$.MFServer.ForcedMaxFolderObjectsCountToQuery", JsonListMappingMode.NO_CHANGE)]
        public int? ForcedMaxFolderObjectsCountToQuery { get; set; }
        #endregion Maximum number of objects to be saved by the folder feature
        #region The maximum value of list items loaded in object listing
        /// <summary>
        /// The data member name has no underscore, but the JSONPath reads
        /// MaxResultsCountForObjectListing_LookAllTypes, so changing either spelling changes which
        /// key is read or written without touching the other.
        /// </summary>
        [DataMember(Name = "maxResultsCountForObjectListingLookAllTypes", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForObjectListingLookAllTypes", DefaultValue = 50)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForObjectListing_LookAllTypes", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForObjectListingLookAllTypes { get; set; }
        #endregion The maximum value of list items loaded in object listing
        #region Maximum search results for sorting, language matching and duplicate removal
        /// <summary>
        /// Editor default 20000; as an int? this member can hold values up to 2147483647 and no
        /// further.
        /// </summary>
        [DataMember(Name = "searchResultsPagingMaxObjects", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_SearchResultsPagingMaxObjects", DefaultValue = 20000)]
        [JsonMapping("ServerJson", "$.MFServer.SearchResultsPagingMaxObjects", JsonListMappingMode.NO_CHANGE)]
        public int? SearchResultsPagingMaxObjects { get; set; }
        #endregion Maximum search results for sorting, language matching and duplicate removal
        #region Maximum results count for document listing
        /// <summary>
        /// Although its region title matches the one on the first member, this is a separate member
        /// with its own Forced name and JSONPath; its editor default is 0, and a 0 set here is
        /// emitted rather than treated as unset.
        /// </summary>
        [DataMember(Name = "forcedMaxResultsCountForDocumentListing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_ForcedMaxResultsCountForDocumentListing", DefaultValue = 0)]
        [JsonMapping("ServerJson", "$.MFServer.ForcedMaxResultsCountForDocumentListing", JsonListMappingMode.NO_CHANGE)]
        public int? ForcedMaxResultsCountForDocumentListing { get; set; }
        #endregion Maximum results count for document listing
        #region Maximum value list items in conditions with a print/test feature
        /// <summary>
        /// Counterpart of MaxFreePropertyValuesForTestEachValue for value list items, with the same
        /// editor default of 300.
        /// </summary>
        [DataMember(Name = "maxValueListItemsForTestEachValue", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxValueListItemsForTestEachValue", DefaultValue = 300)]
        [JsonMapping("ServerJson", "$.MFServer.MaxValueListItemsForTestEachValue", JsonListMappingMode.NO_CHANGE)]
        public int? MaxValueListItemsForTestEachValue { get; set; }
        #endregion Maximum value list items in conditions with a print/test feature
        #region Maximum value list items to test if there are enough Conditions when using print/test feature
        /// <summary>
        /// Editor default 20, the same as its free property counterpart.
        /// </summary>
        [DataMember(Name = "maxValueListItemsWhenEnoughConditionsForTestEachValue", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxValueListItemsWhenEnoughConditionsForTestEachValue", DefaultValue = 20)]
        [JsonMapping("ServerJson", "$.MFServer.MaxValueListItemsWhenEnoughConditionsForTestEachValue", JsonListMappingMode.NO_CHANGE)]
        public int? MaxValueListItemsWhenEnoughConditionsForTestEachValue { get; set; }
        #endregion Maximum value list items to test if there are enough Conditions when using print/test feature
        #region Maximum results count for folder listing
        /// <summary>
        /// Shares the editor default of 500 with MaxResultsCountForDocumentListing, but the two are
        /// stored separately and map to different ServerJson keys.
        /// </summary>
        [DataMember(Name = "maxResultsCountForFolderListing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForFolderListing", DefaultValue = 500)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForFolderListing", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForFolderListing { get; set; }
        #endregion Maximum results count for folder listing
        #region Maximum results count for traditional folders search
        /// <summary>
        /// Editor default 100000, the highest in this class.
        /// </summary>
        [DataMember(Name = "maxResultsCountForTraditionalFoldersSearch", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForTraditionalFoldersSearch", DefaultValue = 100000)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForTraditionalFoldersSearch", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForTraditionalFoldersSearch { get; set; }
        #endregion Maximum results count for traditional folders search
        #region Maximum results count for value list items search
        /// <summary>
        /// Like every limit here, a null value is left out of the serialized output, so the editor
        /// default of 5000 is not stored unless a value is set.
        /// </summary>
        [DataMember(Name = "maxResultsCountForValueListItemsSearch", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForValueListItemsSearch", DefaultValue = 5000)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForValueListItemsSearch", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForValueListItemsSearch { get; set; }
        #endregion Maximum results count for value list items search
        #region Maximum results count for folder listing with ID segment basis
        /// <summary>
        /// The property spells Id in mixed case, while the data member name and JSONPath use
        /// IDSegment; code refers to the property by the first spelling, while serialized data and
        /// ServerJson use the second.
        /// </summary>
        [DataMember(Name = "maxResultsCountForIDSegmentFolderListing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Limits_MaxResultsCountForIDSegmentFolderListing", DefaultValue = 50000)]
        [JsonMapping("ServerJson", "$.MFServer.MaxResultsCountForIDSegmentFolderListing", JsonListMappingMode.NO_CHANGE)]
        public int? MaxResultsCountForIdSegmentFolderListing { get; set; }
        #endregion Maximum results count for folder listing with ID segment basis
    }

}
