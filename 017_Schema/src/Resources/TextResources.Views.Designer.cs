namespace CyviRel.VaultSettingsManager.Resources
{
    internal partial class TextResources
    {
        internal static string Views_BeforeReturnViewTriggering__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggering__Label", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggering_Mode__HelpText
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggering_Mode__HelpText", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggering_Mode__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggering_Mode__Label", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggering_SpecificViews__HelpText
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggering_SpecificViews__HelpText", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggering_SpecificViews__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggering_SpecificViews__Label", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggeringMode_Always__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggeringMode_Always__Label", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggeringMode_Never__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggeringMode_Never__Label", resourceCulture); }
        }

        internal static string Views_BeforeReturnViewTriggeringMode_SpecificViews__Label
        {
            get { return ResourceManager.GetString("Views_BeforeReturnViewTriggeringMode_SpecificViews__Label", resourceCulture); }
        }

        internal static string Views_DenyIgnoringObjectAclsForSubfoldersListing__HelpText
        {
            get { return ResourceManager.GetString("Views_DenyIgnoringObjectAclsForSubfoldersListing__HelpText", resourceCulture); }
        }

        internal static string Views_DenyIgnoringObjectAclsForSubfoldersListing__Label
        {
            get { return ResourceManager.GetString("Views_DenyIgnoringObjectAclsForSubfoldersListing__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel__ChildLabel
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel__ChildLabel", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel_IntermediateViewLevelSimplifications__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel_IntermediateViewLevelSimplifications__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel_IntermediateViewLevelSimplifications__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel_IntermediateViewLevelSimplifications__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel_Level__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel_Level__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByLevel_Level__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByLevel_Level__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView__ChildLabel
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView__ChildLabel", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_AclForDvJoinType__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_AclForDvJoinType__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_AclForDvJoinType__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_AclForDvJoinType__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel__ChildLabel
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel__ChildLabel", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_AclForDvJoinType__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_AclForDvJoinType__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_AclForDvJoinType__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_AclForDvJoinType__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_FolderListingMethod__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_FolderListingMethod__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_FolderListingMethod__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_FolderListingMethod__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_IntermediateViewLevelSimplifications__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_IntermediateViewLevelSimplifications__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_IntermediateViewLevelSimplifications__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_IntermediateViewLevelSimplifications__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_LatestVersionSearchMode__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_LatestVersionSearchMode__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_LatestVersionSearchMode__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_LatestVersionSearchMode__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_Level__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_Level__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_Level__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_Level__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionFastN__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionFastN__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionFastN__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionFastN__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionFastNCount__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionFastNCount__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionFastNCount__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionFastNCount__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionLoopJoin__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionLoopJoin__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionLoopJoin__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionLoopJoin__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionMaxDopN__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionMaxDopN__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionMaxDopN__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionMaxDopN__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionMaxDopNCount__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionMaxDopNCount__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionMaxDopNCount__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionMaxDopNCount__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionOptimizeFolderParamForUnknown__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionOptimizeFolderParamForUnknown__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionOptimizeFolderParamForUnknown__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionOptimizeFolderParamForUnknown__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionRecompile__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionRecompile__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ByLevel_OptionRecompile__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ByLevel_OptionRecompile__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ForceDisableRelevancyRanking__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ForceDisableRelevancyRanking__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_ForceDisableRelevancyRanking__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_ForceDisableRelevancyRanking__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_FolderListingMethod_Dynamic__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_FolderListingMethod_Dynamic__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_FolderListingMethod_GetValuesByDistinctUse__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_FolderListingMethod_GetValuesByDistinctUse__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValue__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValue__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValueWithSeparateQueries__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValueWithSeparateQueries__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInAndOut__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInAndOut__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOnly__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOnly__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrInitialOutToMe__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrInitialOutToMe__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrOutToMe__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrOutToMe__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedOutToMe__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedOutToMe__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_InitialCheckedOutToMe__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_InitialCheckedOutToMe__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Omit__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Omit__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Undefined__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Undefined__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_NicovOptionMaxDopN__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_NicovOptionMaxDopN__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_NicovOptionMaxDopN__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_NicovOptionMaxDopN__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_NicovOptionMaxDopNCount__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_NicovOptionMaxDopNCount__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_NicovOptionMaxDopNCount__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_NicovOptionMaxDopNCount__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionFastN__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionFastN__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionFastN__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionFastN__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionFastNCount__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionFastNCount__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionFastNCount__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionFastNCount__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionLoopJoin__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionLoopJoin__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionLoopJoin__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionLoopJoin__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionMaxDopN__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionMaxDopN__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionMaxDopN__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionMaxDopN__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionMaxDopNCount__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionMaxDopNCount__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionMaxDopNCount__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionMaxDopNCount__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionRecompile__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionRecompile__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_OptionRecompile__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_OptionRecompile__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_View__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_View__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ByView_View__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ByView_View__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_ForceDisableRelevancyRanking__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ForceDisableRelevancyRanking__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_ForceDisableRelevancyRanking__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_ForceDisableRelevancyRanking__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel__ChildLabel
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel__ChildLabel", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel_IntermediateViewLevelSimplifications__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel_IntermediateViewLevelSimplifications__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel_IntermediateViewLevelSimplifications__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel_IntermediateViewLevelSimplifications__Label", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel_Level__HelpText
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel_Level__HelpText", resourceCulture); }
        }

        internal static string Views_QueryOptions_SearchView_ByLevel_Level__Label
        {
            get { return ResourceManager.GetString("Views_QueryOptions_SearchView_ByLevel_Level__Label", resourceCulture); }
        }

        internal static string Views_RefreshDisplayNamesOfTypedValuesInViewsRetrieval__HelpText
        {
            get { return ResourceManager.GetString("Views_RefreshDisplayNamesOfTypedValuesInViewsRetrieval__HelpText", resourceCulture); }
        }

        internal static string Views_RefreshDisplayNamesOfTypedValuesInViewsRetrieval__Label
        {
            get { return ResourceManager.GetString("Views_RefreshDisplayNamesOfTypedValuesInViewsRetrieval__Label", resourceCulture); }
        }
    }
}
