namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.FullTextSearch
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel;

    /// <summary>
    /// Represents configuration of node full text search.
    /// </summary>
    [DataContract]
    public class FullTextSearchNode
    {
        /// <summary>
        /// Gets or sets callback based full text searches flag.
        /// </summary>
        [DataMember(Name = "callbackBasedFullTextSearches", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$Search_FullTextSearch_CallbackBasedFullTextSearches__Label",
            HelpText = "$$Search_FullTextSearch_CallbackBasedFullTextSearches__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_CallbackBasedFullTextSearches",
            ShowWhen = ".parent._children{.key == 'callbackBasedFullTextSearches' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.CallbackBasedFullTextSearches")]
        public bool? CallbackBasedFullTextSearches { get; set; }

        /// <summary>
        /// Gets or sets internal full text searches result population method.
        /// </summary>
        [DataMember(Name = "internalFullTextSearchResultsPopulationMethod", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_InternalFullTextSearchResultsPopulationMethod",
            DefaultValue = 0,
            ShowWhen = ".parent._children{.key == 'internalFullTextSearchResultsPopulationMethod' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.InternalFullTextSearchResultsPopulationMethod")]
        public UseOption InternalFullTextSearchResultsPopulationMethod { get; set; }


        /// <summary>
        /// Gets or sets internal full text searches results population prepare TV command.
        /// </summary>
        [DataMember(Name = "internalFullTextSearchResultsPopulationPrepareTvCommand", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_InternalFullTextSearchResultsPopulationPrepareTvCommand",
            DefaultValue = true,
            ShowWhen = ".parent._children{.key == 'internalFullTextSearchResultsPopulationPrepareTvCommand' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.InternalFullTextSearchResultsPopulationPrepareTVCommand")]
        public bool? InternalFullTextSearchResultsPopulationPrepareTvCommand { get; set; }


        /// <summary>
        /// Gets or sets internal full text searches result first request count 1.
        /// </summary>
        [DataMember(Name = "internalFullTextSearchResultsRequestCount1", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_InternalFullTextSearchResultsRequestCount1",
            DefaultValue = 5000,
            ShowWhen = ".parent._children{.key == 'internalFullTextSearchResultsRequestCount1' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.InternalFullTextSearchResultsRequestCount_1")]
        public int? InternalFullTextSearchResultsRequestCount1 { get; set; }


        /// <summary>
        /// Gets or sets internal full text searches result next request count.
        /// </summary>
        [DataMember(Name = "internalFullTextSearchResultsRequestCountN", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_InternalFullTextSearchResultsRequestCountN",
            DefaultValue = 10000,
            ShowWhen = ".parent._children{.key == 'internalFullTextSearchResultsRequestCountN' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.InternalFullTextSearchResultsRequestCount_N")]
        public int? InternalFullTextSearchResultsRequestCountN { get; set; }

        /// <summary>
        /// Gets or sets full text search hyphens configuration.
        /// </summary>
        [IgnoreDataMember]
        [MFSkip]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.HyphenSettings")]
        public DtSearchHyphenSettings? HyphenSettings { get; set; }

        /// <summary>
        /// Gets or sets max word length.
        /// </summary>
        [DataMember(Name = "maxWordLength", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MaxWordLength",
            DefaultValue = 64)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MaxWordLength")]
        public int? MaxWordLength { get; set; }

        /// <summary>
        /// Gets or sets max file size to index in megabytes.
        /// </summary>
        [DataMember(Name = "fileSizeLimitForIndexingInMegabytes", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_FileSizeLimitForIndexingInMegabytes",
            DefaultValue = 0,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.FileSizeLimitForIndexingInMegabytes")]
        public int? FileSizeLimitForIndexingInMegabytes { get; set; }

        /// <summary>
        /// Gets or sets auto-stop limit.
        /// </summary>
        [DataMember(Name = "autoStopLimit", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_AutoStopLimit",
            DefaultValue = 100000,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.AutoStopLimit")]
        public int? AutoStopLimit { get; set; }

        /// <summary>
        /// Gets or sets max words to retrieved limit.
        /// </summary>
        [DataMember(Name = "maxWordsToRetrieve", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MaxWordsToRetrieve",
            DefaultValue = 100000,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MaxWordsToRetrieve")]
        public int? MaxWordsToRetrieve { get; set; }

        /// <summary>
        /// Gets or sets search timeout in seconds.
        /// </summary>
        [DataMember(Name = "searchTimeoutInSeconds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_SearchTimeoutInSeconds",
            DefaultValue = 15,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.SearchTimeoutInSeconds")]
        public int? SearchTimeoutInSeconds { get; set; }

        /// <summary>
        /// Gets or sets highest score in MDS (document search).
        /// </summary>
        [DataMember(Name = "highestScaledScoreInMds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_HighestScaledScoreInMds",
            DefaultValue = 80000,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.HighestScaledScoreInMDS")]
        public int? HighestScaledScoreInMds { get; set; }

        /// <summary>
        /// Gets or sets highest score in FDS (file search).
        /// </summary>
        [DataMember(Name = "highestScaledScoreInFds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_HighestScaledScoreInFds",
            DefaultValue = 2000,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.HighestScaledScoreInFDS")]
        public int? HighestScaledScoreInFds { get; set; }

        /// <summary>
        /// Gets or sets highest score in CS (content search).
        /// </summary>
        [DataMember(Name = "highestScaledScoreInCS", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_HighestScaledScoreInCS",
            DefaultValue = 80000,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.HighestScaledScoreInCS")]
        public int? HighestScaledScoreInCs { get; set; }

        /// <summary>
        /// Gets or sets minimum term length before asterisk term flag.
        /// </summary>
        [DataMember(Name = "minimumTermLengthBeforeAsterisk", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MinimumTermLengthBeforeAsterisk",
            DefaultValue = 2,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MinimumTermLengthBeforeAsterisk")]
        public int? MinimumTermLengthBeforeAsterisk { get; set; }

        /// <summary>
        /// Gets or sets language analyzers enabled flag.
        /// </summary>
        [DataMember(Name = "languageAnalyzersEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_LanguageAnalyzersEnabled",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.LanguageAnalyzersEnabled")]
        public bool? LanguageAnalyzersEnabled { get; set; }

        /// <summary>
        /// Gets or sets candidates with fuzzy search matching enabled flag.
        /// </summary>
        [DataMember(Name = "fuzzy", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_Fuzzy",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.Fuzzy")]
        public bool? Fuzzy { get; set; }

        /// <summary>
        /// Gets or sets candidates with phonetic search matching enabled flag.
        /// </summary>
        [DataMember(Name = "phonic", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_Phonic",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.Phonic")]
        public bool? Phonic { get; set; }

        /// <summary>
        /// Gets or sets automatic matching weight of term closeness in MDS (document search) flag.
        /// </summary>
        [DataMember(Name = "autoTermWeightInMds", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_AutoTermWeightInMds",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.AutoTermWeightInMDS")]
        public bool? AutoTermWeightInMds { get; set; }

        /// <summary>
        /// Gets or sets automatic matching weight of term closeness in FDS (file search) flag.
        /// </summary>
        [DataMember(Name = "autoTermWeightInFds", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_AutoTermWeightInFds",
            DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.AutoTermWeightInFDS")]
        public bool? AutoTermWeightInFds { get; set; }

        /// <summary>
        /// Gets or sets heavy scoring on treating words close together in MDS (document search) flag.
        /// </summary>
        [DataMember(Name = "positionalScoringInMds", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PositionalScoringInMds",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PositionalScoringInMDS")]
        public bool? PositionalScoringInMds { get; set; }

        /// <summary>
        /// Gets or sets heavy scoring on treating words close together in FDS (file search) flag.
        /// </summary>
        [DataMember(Name = "positionalScoringInFds", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PositionalScoringInFds",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PositionalScoringInFDS")]
        public bool? PositionalScoringInFds { get; set; }

        /// <summary>
        /// Gets or sets morphology in searches enabled flag.
        /// </summary>
        [DataMember(Name = "morphologyInSearchesEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MorphologyInSearchesEnabled",
            DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MorphologyInSearchesEnabled")]
        public bool? MorphologyInSearchesEnabled { get; set; }

        /// <summary>
        /// Gets or sets terms word processing enabled flag.
        /// </summary>
        [DataMember(Name = "preprocess", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_Preprocess",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.Preprocess")]
        public bool? Preprocess { get; set; }

        /// <summary>
        /// Gets or sets TextFlags compound word part analysis enabled flag.
        /// </summary>
        [DataMember(Name = "compoundWordPartAnalysisEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_CompoundWordPartAnalysisEnabled",
            DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.CompoundWordPartAnalysisEnabled")]
        public bool? CompoundWordPartAnalysisEnabled { get; set; }

        /// <summary>
        /// Gets or sets macro character string.
        /// </summary>
        [DataMember(Name = "macroChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MacroChar",
            DefaultValue = "@",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MacroChar")]
        public string MacroChar { get; set; }

        /// <summary>
        /// Gets or sets fuzzy search matching character string.
        /// </summary>
        [DataMember(Name = "fuzzyChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_FuzzyChar",
            DefaultValue = "|",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.FuzzyChar")]
        public string FuzzyChar { get; set; }

        /// <summary>
        /// Gets or sets phonetic search matching character string.
        /// </summary>
        [DataMember(Name = "phonicChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PhonicChar",
            DefaultValue = "`",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PhonicChar")]
        public string PhonicChar { get; set; }

        /// <summary>
        /// Gets or sets stemming character string.
        /// </summary>
        [DataMember(Name = "stemmingChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_StemmingChar",
            DefaultValue = "~",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.StemmingChar")]
        public string StemmingChar { get; set; }

        /// <summary>
        /// Gets or sets synonym character string.
        /// </summary>
        [DataMember(Name = "synonymChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_SynonymChar",
            DefaultValue = "{",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.SynonymChar")]
        public string SynonymChar { get; set; }

        /// <summary>
        /// Gets or sets weighting character string.
        /// </summary>
        [DataMember(Name = "weightChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_WeightChar",
            DefaultValue = "^",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.WeightChar")]
        public string WeightChar { get; set; }

        /// <summary>
        /// Gets or sets match digits character string.
        /// </summary>
        [DataMember(Name = "matchDigitChar", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_MatchDigitChar",
            DefaultValue = "#",
            MaxLength = 1)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.MatchDigitChar")]
        public string MatchDigitChar { get; set; }

        /// <summary>
        /// Gets or sets DtSearch thesaurus path.
        /// </summary>
        [DataMember(Name = "thesaurus", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_Thesaurus")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.Thesaurus")]
        public string Thesaurus { get; set; }

        /// <summary>
        /// Gets or sets space characters.
        /// </summary>
        [DataMember(Name = "preprocessSpaces", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PreprocessSpaces",
            DefaultValue = " _/")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PreprocessSpaces")]
        public string PreprocessSpaces { get; set; }

        /// <summary>
        /// Gets or sets skip leading characters.
        /// </summary>
        [DataMember(Name = "preprocessSkipLeadingChars", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PreprocessSkipLeadingChars",
            DefaultValue = "\"()+-")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PreprocessSkipLeadingChars")]
        public string PreprocessSkipLeadingChars { get; set; }

        /// <summary>
        /// Gets or sets wildcards to preprocess.
        /// </summary>
        [DataMember(Name = "preprocessWildcards", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_PreprocessWildcards")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.PreprocessWildcards")]
        public string PreprocessWildcards { get; set; }

        /// <summary>
        /// Gets or sets language analysis trace path.
        /// </summary>
        [DataMember(Name = "languageAnalysisTrace", EmitDefaultValue = false, Order = 99)]
        [TextEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_LanguageAnalysisTrace")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.LanguageAnalysisTrace")]
        public string LanguageAnalysisTrace { get; set; }

        /// <summary>
        /// Gets or sets force blacklist for extensions flag.
        /// </summary>
        [DataMember(Name = "forceBlacklistForExtensionsToIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_ForceBlacklistForExtensionsToIndex",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.ForceBlacklistForExtensionsToIndex")]
        public bool ForceBlacklistForExtensionsToIndex { get; set; }


        /// <summary>
        /// Gets or sets field flags.
        /// </summary>
        [DataMember(Name = "fieldFlags", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_FieldFlags")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.FieldFlags")]
        public DtSearchFieldFlags? FieldFlags { get; set; } = DtSearchFieldFlags.SkipFilenameField | DtSearchFieldFlags.OfficeSkipHiddenContent;

        /// <summary>
        /// Gets or sets text flags.
        /// </summary>
        [DataMember(Name = "textFlags", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_TextFlags")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.TextFlags")]
        public DtSearchTextFlags? TextFlags { get; set; } = DtSearchTextFlags.AutoBreakCjk;

        /// <summary>
        /// Gets or sets supported additional languages.
        /// </summary>
        [DataMember(Name = "additionalLanguages", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_AdditionalLanguages")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.AdditionalLanguages")]
        public List<string> AdditionalLanguages { get; private set; } = new List<string>();

        /// <summary>
        /// Gets or sets extensions to index.
        /// </summary>
        [DataMember(Name = "extensionsToIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_ExtensionsToIndex")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.ExtensionsToIndex")]
        public List<string> ExtensionsToIndex { get; private set; } = new List<string>();


        /// <summary>
        /// Gets or sets extensions not to index.
        /// </summary>
        [DataMember(Name = "extensionsToNotIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_ExtensionsToNotIndex")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.ExtensionsToNotIndex")]
        public List<string> ExtensionsToNotIndex { get; private set; } = new List<string>();

        /// <summary>
        /// Gets or sets extensions to index as binary content.
        /// </summary>
        [DataMember(Name = "extensionsToIndexAsBinary", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Search_FullTextSearch_ExtensionsToIndexAsBinary")]
        [JsonMapping("ServerJson", "$.MFServer.FullTextSearch.ExtensionsToIndexAsBinary")]
        public List<string> ExtensionsToIndexAsBinary { get; private set; } = new List<string>();
    }

}
