namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {

        
        internal static string Search_FullTextSearch_PreprocessWildcards__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_PreprocessWildcards__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_PreprocessWildcards__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_PreprocessWildcards__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_SearchTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_SearchTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_SearchTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_SearchTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_StemmingChar__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_StemmingChar__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_StemmingChar__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_StemmingChar__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_SynonymChar__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_SynonymChar__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_SynonymChar__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_SynonymChar__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_AutoBreakCJK__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_AutoBreakCJK__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_AutoBreakCJK__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_AutoBreakCJK__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_DatabasesAsText__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_DatabasesAsText__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_DatabasesAsText__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_DatabasesAsText__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HideRevisions__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HideRevisions__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HideRevisions__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HideRevisions__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HtmlIgnoreNoIndex__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HtmlIgnoreNoIndex__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HtmlIgnoreNoIndex__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HtmlIgnoreNoIndex__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HtmlSkipNav__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HtmlSkipNav__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_HtmlSkipNav__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_HtmlSkipNav__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDates__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDates__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDates__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDates__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDatesPresumeDMY__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDatesPresumeDMY__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDatesPresumeDMY__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDatesPresumeDMY__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDatesPresumeYMD__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDatesPresumeYMD__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_RecognizeDatesPresumeYMD__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_RecognizeDatesPresumeYMD__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_SkipNumericValues__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_SkipNumericValues__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_SkipNumericValues__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_SkipNumericValues__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_SkipXFirstAndLast__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_SkipXFirstAndLast__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_SkipXFirstAndLast__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_SkipXFirstAndLast__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_UseEmailDateAsFileDate__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_UseEmailDateAsFileDate__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_UseEmailDateAsFileDate__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_UseEmailDateAsFileDate__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_XmlAsText__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_XmlAsText__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_TextFlags_XmlAsText__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_TextFlags_XmlAsText__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_Thesaurus__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_Thesaurus__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_Thesaurus__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_Thesaurus__Label", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_WeightChar__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_WeightChar__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_FullTextSearch_WeightChar__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_WeightChar__Label", resourceCulture);
            }
        }
        
        internal static string Search_Indexes__Label {
            get {
                return ResourceManager.GetString("Search_Indexes__Label", resourceCulture);
            }
        }
        
        internal static string Search_Indexing__Label {
            get {
                return ResourceManager.GetString("Search_Indexing__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits__Label {
            get {
                return ResourceManager.GetString("Search_Limits__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_ForcedMaxFolderObjectsCountToQuery__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_ForcedMaxFolderObjectsCountToQuery__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_ForcedMaxFolderObjectsCountToQuery__Label {
            get {
                return ResourceManager.GetString("Search_Limits_ForcedMaxFolderObjectsCountToQuery__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_ForcedMaxResultsCountForDocumentListing__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_ForcedMaxResultsCountForDocumentListing__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_ForcedMaxResultsCountForDocumentListing__Label {
            get {
                return ResourceManager.GetString("Search_Limits_ForcedMaxResultsCountForDocumentListing__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxFreePropertyValuesForTestEachValue__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxFreePropertyValuesForTestEachValue__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxFreePropertyValuesForTestEachValue__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxFreePropertyValuesForTestEachValue__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxFreePropertyValuesWhenEnoughConditionsForTestEachValue__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForDocumentListing__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForDocumentListing__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForDocumentListing__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForDocumentListing__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForFolderListing__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForFolderListing__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForFolderListing__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForFolderListing__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForIDSegmentFolderListing__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForIDSegmentFolderListing__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForIDSegmentFolderListing__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForIDSegmentFolderListing__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForObjectListingLookAllTypes__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForObjectListingLookAllTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForObjectListingLookAllTypes__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForObjectListingLookAllTypes__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForTraditionalFoldersSearch__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForTraditionalFoldersSearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForTraditionalFoldersSearch__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForTraditionalFoldersSearch__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForValueListItemsSearch__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForValueListItemsSearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxResultsCountForValueListItemsSearch__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxResultsCountForValueListItemsSearch__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxValueListItemsForTestEachValue__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxValueListItemsForTestEachValue__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxValueListItemsForTestEachValue__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxValueListItemsForTestEachValue__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxValueListItemsWhenEnoughConditionsForTestEachValue__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_MaxValueListItemsWhenEnoughConditionsForTestEachValue__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_MaxValueListItemsWhenEnoughConditionsForTestEachValue__Label {
            get {
                return ResourceManager.GetString("Search_Limits_MaxValueListItemsWhenEnoughConditionsForTestEachValue__Label", resourceCulture);
            }
        }
        
        internal static string Search_Limits_SearchResultsPagingMaxObjects__HelpText {
            get {
                return ResourceManager.GetString("Search_Limits_SearchResultsPagingMaxObjects__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Limits_SearchResultsPagingMaxObjects__Label {
            get {
                return ResourceManager.GetString("Search_Limits_SearchResultsPagingMaxObjects__Label", resourceCulture);
            }
        }
        
        internal static string Search_Optimization__ChildLabel {
            get {
                return ResourceManager.GetString("Search_Optimization__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Search_Optimization__HelpText {
            get {
                return ResourceManager.GetString("Search_Optimization__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Optimization__Label {
            get {
                return ResourceManager.GetString("Search_Optimization__Label", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_BoostNameIndex__HelpText {
            get {
                return ResourceManager.GetString("Search_Optimization_BoostNameIndex__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_BoostNameIndex__Label {
            get {
                return ResourceManager.GetString("Search_Optimization_BoostNameIndex__Label", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Search_Optimization_ObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_ObjectType__Label {
            get {
                return ResourceManager.GetString("Search_Optimization_ObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_SkipAclChecks__HelpText {
            get {
                return ResourceManager.GetString("Search_Optimization_SkipAclChecks__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Optimization_SkipAclChecks__Label {
            get {
                return ResourceManager.GetString("Search_Optimization_SkipAclChecks__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance__Label {
            get {
                return ResourceManager.GetString("Search_Relevance__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents_ContributingAccessEvents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents_ContributingAccessEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents_ContributingAccessEvents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents_ContributingAccessEvents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents_WeightOfAccessEventInStaticRelevance__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents_WeightOfAccessEventInStaticRelevance__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_AccessEvents_WeightOfAccessEventInStaticRelevance__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_AccessEvents_WeightOfAccessEventInStaticRelevance__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_CreationEvents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_CreationEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_CreationEvents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_CreationEvents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_CreationEvents_WeightOfCreationEventInStaticRelevance__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_CreationEvents_WeightOfCreationEventInStaticRelevance__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_CreationEvents_WeightOfCreationEventInStaticRelevance__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_CreationEvents_WeightOfCreationEventInStaticRelevance__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_HighestScaledStaticScore__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_HighestScaledStaticScore__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_HighestScaledStaticScore__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_HighestScaledStaticScore__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_HighestScaledStaticScoreInAutonomy__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_HighestScaledStaticScoreInAutonomy__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_HighestScaledStaticScoreInAutonomy__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_HighestScaledStaticScoreInAutonomy__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents_ContributingModificationEvents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents_ContributingModificationEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents_ContributingModificationEvents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents_ContributingModificationEvents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents_WeightOfModificationEventInStaticRelevance__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents_WeightOfModificationEventInStaticRelevance__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_ModificationEvents_WeightOfModificationEventInStaticRelevance__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_ModificationEvents_WeightOfModificationEventInStaticRelevance__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_MostRelevantObjectsCount__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_MostRelevantObjectsCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_MostRelevantObjectsCount__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_MostRelevantObjectsCount__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_UnmanagedStaticScoreScaleFactorInPercents__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_UnmanagedStaticScoreScaleFactorInPercents__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_UnmanagedStaticScoreScaleFactorInPercents__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_UnmanagedStaticScoreScaleFactorInPercents__Label", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_UpperRangeOfScoreFunction__HelpText {
            get {
                return ResourceManager.GetString("Search_Relevance_UpperRangeOfScoreFunction__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_Relevance_UpperRangeOfScoreFunction__Label {
            get {
                return ResourceManager.GetString("Search_Relevance_UpperRangeOfScoreFunction__Label", resourceCulture);
            }
        }
        
        internal static string Search_UseWorkaroundForIssue104816__HelpText {
            get {
                return ResourceManager.GetString("Search_UseWorkaroundForIssue104816__HelpText", resourceCulture);
            }
        }
        
        internal static string Search_UseWorkaroundForIssue104816__Label {
            get {
                return ResourceManager.GetString("Search_UseWorkaroundForIssue104816__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageAdditionalEpilog__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageAdditionalEpilog__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageAdditionalEpilog__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageAdditionalEpilog__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageAdditionalProlog__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageAdditionalProlog__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageAdditionalProlog__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageAdditionalProlog__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageSeparator__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageSeparator__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageSeparator__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageSeparator__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesDigestMessageSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesDigestMessageSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentApprovedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentApprovedMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentApprovedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentApprovedMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentApprovedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentApprovedSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentApprovedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentApprovedSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentCompletedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentCompletedMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentCompletedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentCompletedMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentCompletedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentCompletedSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentCompletedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentCompletedSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentRejectedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentRejectedMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentRejectedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentRejectedMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentRejectedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentRejectedSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentRejectedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentRejectedSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventAssignmentSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventAssignmentSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInRequestMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInRequestMessage__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInRequestMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInRequestMessage__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInRequestSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInRequestSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInRequestSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInRequestSubject__Label", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInSubject__HelpText", resourceCulture);
            }
        }
        
        internal static string Section_Types_NotificationTemplatesEventCheckInSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckInSubject__Label", resourceCulture);
            }
        }
    }
}
