/*
 * Provides localized text for a vault settings editor through read-only static string properties,
 * one per resource key. Each getter passes a string literal that matches its own name, together
 * with resourceCulture, to ResourceManager.GetString and returns the result without storing it.
 * Every read therefore does a fresh lookup in whatever culture is set at that moment. Each key is
 * a settings path of segments joined by single underscores, then a double underscore and a suffix:
 * Label for a caption, HelpText for a longer description, and ChildLabel for a few entries that
 * carry a third string. Keys whose path ends in a mode value have only a Label.
 */
namespace CyviRel.VaultSettingsManager.Resources
{
    internal partial class TextResources
    {
        /// <summary>
        /// The key splits at the double underscore into the path Client, RelatedObjectsSearch,
        /// DisableRelevancyRanking and the suffix HelpText. GetString matches names exactly, so a
        /// typo in the literal makes the getter return null instead of causing a compile error.
        /// </summary>
        internal static string Client_RelatedObjectsSearch_DisableRelevancyRanking__HelpText {
            get {
                // The string literal, not the property name, picks the resource. Renaming the
                // property alone leaves the lookup unchanged, but editing the literal without also
                // renaming the entry in the resource file makes this return null.
                return ResourceManager.GetString("Client_RelatedObjectsSearch_DisableRelevancyRanking__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Has the same path as the HelpText getter above, and only the suffix differs. The two
        /// strings describe one setting only while both literals keep an identical path.
        /// </summary>
        internal static string Client_RelatedObjectsSearch_DisableRelevancyRanking__Label {
            get {
                // resourceCulture is read on every call. When it is null, the standard
                // ResourceManager lookup uses the calling thread's current UI culture, so the same
                // getter can return different languages on different threads.
                return ResourceManager.GetString("Client_RelatedObjectsSearch_DisableRelevancyRanking__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The path Client_Reports ends right before the double underscore, so this text belongs to
        /// the Reports group itself rather than to one setting in it. The group's settings follow
        /// under longer keys that start with Client_Reports_.
        /// </summary>
        internal static string Client_Reports__HelpText {
            get {
                return ResourceManager.GetString("Client_Reports__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the Reports group. A culture-specific resource set that lacks this key falls
        /// back toward the neutral resources, so a partly translated language can show this caption
        /// untranslated while other strings are translated.
        /// </summary>
        internal static string Client_Reports__Label {
            get {
                return ResourceManager.GetString("Client_Reports__Label", resourceCulture);
            }
        }

        /// <summary>
        /// This is the group prefix Client_Reports plus the setting segment
        /// ForceReportWindowResize. Adding a setting to a group means adding a pair of getters with
        /// that group's prefix and matching entries in the resource file.
        /// </summary>
        internal static string Client_Reports_ForceReportWindowResize__HelpText {
            get {
                return ResourceManager.GetString("Client_Reports_ForceReportWindowResize__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter here, this has no setter and no backing field, so the text can only be
        /// changed by editing the resource entries.
        /// </summary>
        internal static string Client_Reports_ForceReportWindowResize__Label {
            get {
                return ResourceManager.GetString("Client_Reports_ForceReportWindowResize__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Group-level help text for Client_Search. The Client_SearchBar keys further down share
        /// the characters Client_Search but form a separate group, because the next segment is
        /// SearchBar and not a setting under Search.
        /// </summary>
        internal static string Client_Search__HelpText {
            get {
                return ResourceManager.GetString("Client_Search__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption of the Search group. Because nothing is cached, changing resourceCulture between
        /// two reads of this property returns text for the new culture on the second read.
        /// </summary>
        internal static string Client_Search__Label {
            get {
                return ResourceManager.GetString("Client_Search__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for the FacetSearchEnabled setting under Client_Search, looked up by the full
        /// key including the HelpText suffix.
        /// </summary>
        internal static string Client_Search_FacetSearchEnabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Search_FacetSearchEnabled__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for FacetSearchEnabled. The getter does not check the result, so a missing
        /// resource reaches the caller as null.
        /// </summary>
        internal static string Client_Search_FacetSearchEnabled__Label {
            get {
                return ResourceManager.GetString("Client_Search_FacetSearchEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for the GettingSearchResultsCountMode setting. The values listed further down
        /// use the segment SearchResultsCountMode, without Getting. Any code that builds keys by
        /// joining segments must use each spelling exactly as it appears in the literals.
        /// </summary>
        internal static string Client_Search_GettingSearchResultsCountMode__HelpText {
            get {
                return ResourceManager.GetString("Client_Search_GettingSearchResultsCountMode__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for GettingSearchResultsCountMode. This setting has both a Label and a HelpText,
        /// unlike its value entries, which carry only a Label.
        /// </summary>
        internal static string Client_Search_GettingSearchResultsCountMode__Label {
            get {
                return ResourceManager.GetString("Client_Search_GettingSearchResultsCountMode__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for MultiPhaseSearchEnabled under Client_Search. The key ends with a double
        /// underscore before HelpText, which keeps the suffix apart from the setting segment.
        /// </summary>
        internal static string Client_Search_MultiPhaseSearchEnabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Search_MultiPhaseSearchEnabled__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for MultiPhaseSearchEnabled, resolved in resourceCulture at the time of the
        /// read.
        /// </summary>
        internal static string Client_Search_MultiPhaseSearchEnabled__Label {
            get {
                return ResourceManager.GetString("Client_Search_MultiPhaseSearchEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for MultiVaultSearchEnabled. The only difference from the
        /// MultiPhaseSearchEnabled key above is one segment, so a copy-edited literal that keeps
        /// the wrong segment silently shows the other setting's text.
        /// </summary>
        internal static string Client_Search_MultiVaultSearchEnabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Search_MultiVaultSearchEnabled__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for MultiVaultSearchEnabled under Client_Search.
        /// </summary>
        internal static string Client_Search_MultiVaultSearchEnabled__Label {
            get {
                return ResourceManager.GetString("Client_Search_MultiVaultSearchEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for PagingSearchResultsEnabled, the last setting in the Client_Search group
        /// before that group's value labels.
        /// </summary>
        internal static string Client_Search_PagingSearchResultsEnabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Search_PagingSearchResultsEnabled__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for PagingSearchResultsEnabled, read fresh on every access like every other
        /// getter here.
        /// </summary>
        internal static string Client_Search_PagingSearchResultsEnabled__Label {
            get {
                return ResourceManager.GetString("Client_Search_PagingSearchResultsEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Entries for values have only a Label suffix and no HelpText. Example: the value
        /// Automatic of SearchResultsCountMode has the key
        /// Client_Search_SearchResultsCountMode_Automatic__Label.
        /// </summary>
        internal static string Client_Search_SearchResultsCountMode_Automatic__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsCountMode_Automatic__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the Disabled value of SearchResultsCountMode. The Disabled value under
        /// Client_TraditionalFolders further down has its own separate key, so the two can be
        /// worded and translated independently.
        /// </summary>
        internal static string Client_Search_SearchResultsCountMode_Disabled__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsCountMode_Disabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the Explicit value, the third SearchResultsCountMode value with a label
        /// here. Each value needs its own key, so adding a value means adding both a getter and a
        /// resource entry.
        /// </summary>
        internal static string Client_Search_SearchResultsCountMode_Explicit__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsCountMode_Explicit__Label", resourceCulture);
            }
        }

        /// <summary>
        /// First of the SearchResultsUiMode value captions. No SearchResultsUiMode key with a Label
        /// or HelpText suffix appears among these getters, only the value labels.
        /// </summary>
        internal static string Client_Search_SearchResultsUiMode_NoPaging__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsUiMode_NoPaging__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the PagingAfterShowMore value of SearchResultsUiMode, looked up under that
        /// exact mixed-case key.
        /// </summary>
        internal static string Client_Search_SearchResultsUiMode_PagingAfterShowMore__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsUiMode_PagingAfterShowMore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the PagingOnly value. It sits between PagingAfterShowMore and ShowMoreOnly,
        /// matching how the keys are grouped by shared prefix.
        /// </summary>
        internal static string Client_Search_SearchResultsUiMode_PagingOnly__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsUiMode_PagingOnly__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the ShowMoreOnly value, the last SearchResultsUiMode value listed.
        /// </summary>
        internal static string Client_Search_SearchResultsUiMode_ShowMoreOnly__Label {
            get {
                return ResourceManager.GetString("Client_Search_SearchResultsUiMode_ShowMoreOnly__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Group-level help text for Client_SearchBar, whose settings follow under longer prefixes.
        /// Some of them nest a further level, such as DefaultSearchOptions and UserSettings.
        /// </summary>
        internal static string Client_SearchBar__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption of the SearchBar group, resolved like the others through ResourceManager with
        /// resourceCulture.
        /// </summary>
        internal static string Client_SearchBar__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for AdvancedSearchHierarchyDepth. This getter returns only descriptive text;
        /// nothing here reads or limits the setting's value.
        /// </summary>
        internal static string Client_SearchBar_AdvancedSearchHierarchyDepth__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_AdvancedSearchHierarchyDepth__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for AdvancedSearchHierarchyDepth under Client_SearchBar.
        /// </summary>
        internal static string Client_SearchBar_AdvancedSearchHierarchyDepth__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_AdvancedSearchHierarchyDepth__Label", resourceCulture);
            }
        }

        /// <summary>
        /// DefaultSearchOptions is a subgroup, so it has its own Label and HelpText. Its settings
        /// add a fourth path segment, as in
        /// Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled__Label.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption of the DefaultSearchOptions subgroup.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Four-segment path: Client, SearchBar, DefaultSearchOptions,
        /// DefaultSearchOnlyCurrentVault, then the HelpText suffix. This is the deepest nesting
        /// pattern in the class.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyCurrentVault__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyCurrentVault__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for DefaultSearchOnlyCurrentVault within DefaultSearchOptions.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyCurrentVault__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyCurrentVault__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for DefaultSearchOnlyObjectTypeId. The segment keeps its mixed case exactly,
        /// because the literal must match the resource name character for character.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyObjectTypeId__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyObjectTypeId__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for DefaultSearchOnlyObjectTypeId.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyObjectTypeId__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyObjectTypeId__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for DefaultSearchWithinThisFolder. A similar key, SearchWithinThisFolder,
        /// exists under UserSettings further down; the two are separate resources.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchWithinThisFolder__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchWithinThisFolder__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for DefaultSearchWithinThisFolder under DefaultSearchOptions.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultSearchWithinThisFolder__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultSearchWithinThisFolder__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for DefaultStemmingEnabled, the last DefaultSearchOptions setting. After it,
        /// keys return to three segments under Client_SearchBar.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for DefaultStemmingEnabled.
        /// </summary>
        internal static string Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Back at the SearchBar level, ExplicitAnyProperty has a three-segment path: Client,
        /// SearchBar, ExplicitAnyProperty.
        /// </summary>
        internal static string Client_SearchBar_ExplicitAnyProperty__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_ExplicitAnyProperty__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_ExplicitAnyProperty__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_ExplicitAnyProperty__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for ShowNativeControls under Client_SearchBar.
        /// </summary>
        internal static string Client_SearchBar_ShowNativeControls__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_ShowNativeControls__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_ShowNativeControls__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_ShowNativeControls__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for ShowSearchButton. Like every getter here, it returns whatever string the
        /// resource holds, with no trimming or formatting.
        /// </summary>
        internal static string Client_SearchBar_ShowSearchButton__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_ShowSearchButton__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_ShowSearchButton__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_ShowSearchButton__Label", resourceCulture);
            }
        }

        /// <summary>
        /// UserSettings is the second subgroup under SearchBar and has its own Label and HelpText.
        /// Its settings use four-segment keys starting with Client_SearchBar_UserSettings_.
        /// </summary>
        internal static string Client_SearchBar_UserSettings__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for ExtReposToSearch. The abbreviated segment is part of the resource name and
        /// must stay spelled as it is.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_ExtReposToSearch__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_ExtReposToSearch__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_ExtReposToSearch__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_ExtReposToSearch__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for FullTextSearchFlags under UserSettings.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_FullTextSearchFlags__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_FullTextSearchFlags__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_FullTextSearchFlags__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_FullTextSearchFlags__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for IncludeCollectionsWithDocuments, one of the UserSettings entries.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_IncludeCollectionsWithDocuments__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_IncludeCollectionsWithDocuments__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_IncludeCollectionsWithDocuments__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_IncludeCollectionsWithDocuments__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for the ObjectType setting under UserSettings. This is separate from
        /// DefaultSearchOnlyObjectTypeId under DefaultSearchOptions.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_ObjectType__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_ObjectType__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_ObjectType__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for QsStrings. The segment is used exactly as it stands in the key.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_QsStrings__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_QsStrings__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_QsStrings__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_QsStrings__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for SearchRefinementClassDropDownState under UserSettings.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_SearchRefinementClassDropDownState__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_SearchRefinementClassDropDownState__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_SearchRefinementClassDropDownState__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_SearchRefinementClassDropDownState__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for SearchWithinThisFolder under UserSettings. The similar
        /// DefaultSearchWithinThisFolder key sits under DefaultSearchOptions.
        /// </summary>
        internal static string Client_SearchBar_UserSettings_SearchWithinThisFolder__HelpText {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_SearchWithinThisFolder__HelpText", resourceCulture);
            }
        }

        internal static string Client_SearchBar_UserSettings_SearchWithinThisFolder__Label {
            get {
                return ResourceManager.GetString("Client_SearchBar_UserSettings_SearchWithinThisFolder__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Group-level help text for Client_TaskArea. Several entries under this group add a
        /// ChildLabel suffix alongside Label and HelpText.
        /// </summary>
        internal static string Client_TaskArea__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel is a third suffix that only some settings use. Here the key is
        /// Client_TaskArea_CustomGroups__ChildLabel, and it is looked up exactly like the Label and
        /// HelpText of the same path.
        /// </summary>
        internal static string Client_TaskArea_CustomGroups__ChildLabel {
            get {
                return ResourceManager.GetString("Client_TaskArea_CustomGroups__ChildLabel", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for CustomGroups. Its sub-setting Expanded follows with the longer prefix
        /// Client_TaskArea_CustomGroups_.
        /// </summary>
        internal static string Client_TaskArea_CustomGroups__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_CustomGroups__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_CustomGroups__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_CustomGroups__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for Expanded within CustomGroups. A separate Expanded key exists under Groups,
        /// and each is resolved independently.
        /// </summary>
        internal static string Client_TaskArea_CustomGroups_Expanded__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_CustomGroups_Expanded__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_CustomGroups_Expanded__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_CustomGroups_Expanded__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The segment FixMf10Beta1TaskPaneConfiguration is used exactly as it appears. Changing it
        /// in the literal requires the same change in the resource file.
        /// </summary>
        internal static string Client_TaskArea_FixMf10Beta1TaskPaneConfiguration__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_FixMf10Beta1TaskPaneConfiguration__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_FixMf10Beta1TaskPaneConfiguration__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_FixMf10Beta1TaskPaneConfiguration__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for Groups. Groups also has the sub-settings Expanded and GroupId, each with
        /// its own Label and HelpText.
        /// </summary>
        internal static string Client_TaskArea_Groups__ChildLabel {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups__ChildLabel", resourceCulture);
            }
        }

        internal static string Client_TaskArea_Groups__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_Groups__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups__Label", resourceCulture);
            }
        }

        internal static string Client_TaskArea_Groups_Expanded__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups_Expanded__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_Groups_Expanded__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups_Expanded__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for GroupId under Client_TaskArea_Groups.
        /// </summary>
        internal static string Client_TaskArea_Groups_GroupId__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups_GroupId__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_Groups_GroupId__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_Groups_GroupId__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for ShellCommands. The ShellCommands sub-settings Arguments, CmdKey,
        /// Executable, Icon and Name follow, each as a HelpText and Label pair.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands__ChildLabel {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands__ChildLabel", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for Arguments under ShellCommands.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands_Arguments__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Arguments__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands_Arguments__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Arguments__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for CmdKey under ShellCommands.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands_CmdKey__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_CmdKey__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands_CmdKey__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_CmdKey__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for Executable under ShellCommands. Like all these getters, it returns only
        /// text and runs nothing.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands_Executable__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Executable__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands_Executable__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Executable__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for Icon under ShellCommands.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands_Icon__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Icon__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands_Icon__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Icon__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for Name, the last ShellCommands sub-setting.
        /// </summary>
        internal static string Client_TaskArea_ShellCommands_Name__HelpText {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Name__HelpText", resourceCulture);
            }
        }

        internal static string Client_TaskArea_ShellCommands_Name__Label {
            get {
                return ResourceManager.GetString("Client_TaskArea_ShellCommands_Name__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Group-level help text for Client_TraditionalFolders. The group holds the setting
        /// HideTraditionalFolders and the value labels of HideTraditionalFoldersMode.
        /// </summary>
        internal static string Client_TraditionalFolders__HelpText {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders__HelpText", resourceCulture);
            }
        }

        internal static string Client_TraditionalFolders__Label {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for HideTraditionalFolders. The setting segment is HideTraditionalFolders,
        /// while the value keys below use HideTraditionalFoldersMode.
        /// </summary>
        internal static string Client_TraditionalFolders_HideTraditionalFolders__HelpText {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders_HideTraditionalFolders__HelpText", resourceCulture);
            }
        }

        internal static string Client_TraditionalFolders_HideTraditionalFolders__Label {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders_HideTraditionalFolders__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Value caption with only a Label. Disabled has the full key
        /// Client_TraditionalFolders_HideTraditionalFoldersMode_Disabled__Label, which is different
        /// from the Disabled key under Client_Search.
        /// </summary>
        internal static string Client_TraditionalFolders_HideTraditionalFoldersMode_Disabled__Label {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders_HideTraditionalFoldersMode_Disabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for the HideCreateNewCommands value.
        /// </summary>
        internal static string Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommands__Label {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommands__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for HideCreateNewCommandsAndExistingFolders. This key is a longer key that
        /// begins with the characters of the previous one, so each literal must be complete to
        /// avoid reading the wrong entry.
        /// </summary>
        internal static string Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommandsAndExistingFolders__Label {
            get {
                return ResourceManager.GetString("Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommandsAndExistingFolders__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Group-level help text for Client_Workflows, the last Client group before the Database
        /// keys.
        /// </summary>
        internal static string Client_Workflows__HelpText {
            get {
                return ResourceManager.GetString("Client_Workflows__HelpText", resourceCulture);
            }
        }

        internal static string Client_Workflows__Label {
            get {
                return ResourceManager.GetString("Client_Workflows__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for ShowChangeStatePropertiesOptional. The Required variant below also has
        /// three suffixes, and the two paths differ only in their last word.
        /// </summary>
        internal static string Client_Workflows_ShowChangeStatePropertiesOptional__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesOptional__ChildLabel", resourceCulture);
            }
        }

        internal static string Client_Workflows_ShowChangeStatePropertiesOptional__HelpText {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesOptional__HelpText", resourceCulture);
            }
        }

        internal static string Client_Workflows_ShowChangeStatePropertiesOptional__Label {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesOptional__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for ShowChangeStatePropertiesRequired. Swapping this literal with the
        /// Optional one would show each setting's child caption under the other setting.
        /// </summary>
        internal static string Client_Workflows_ShowChangeStatePropertiesRequired__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesRequired__ChildLabel", resourceCulture);
            }
        }

        internal static string Client_Workflows_ShowChangeStatePropertiesRequired__HelpText {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesRequired__HelpText", resourceCulture);
            }
        }

        internal static string Client_Workflows_ShowChangeStatePropertiesRequired__Label {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowChangeStatePropertiesRequired__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for ShowNonSelectableTransitionsInTaskPane under Client_Workflows.
        /// </summary>
        internal static string Client_Workflows_ShowNonSelectableTransitionsInTaskPane__HelpText {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowNonSelectableTransitionsInTaskPane__HelpText", resourceCulture);
            }
        }

        internal static string Client_Workflows_ShowNonSelectableTransitionsInTaskPane__Label {
            get {
                return ResourceManager.GetString("Client_Workflows_ShowNonSelectableTransitionsInTaskPane__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Database is a top-level section alongside Client. Its keys start with Database_ and use
        /// the same double-underscore suffix rule.
        /// </summary>
        internal static string Database__HelpText {
            get {
                return ResourceManager.GetString("Database__HelpText", resourceCulture);
            }
        }

        internal static string Database__Label {
            get {
                return ResourceManager.GetString("Database__Label", resourceCulture);
            }
        }

        /// <summary>
        /// DatabaseSessionCache is a group under Database. Its settings
        /// CachedDbCommandTimeoutInSeconds, CachedDbSessionTimeoutInSeconds and
        /// MaxCachedDbSessionsPerConnectionString follow with the longer prefix.
        /// </summary>
        internal static string Database_DatabaseSessionCache__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseSessionCache__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text only. The unit named in the key, seconds, is part of the resource name, and
        /// this getter does not read or check any timeout value.
        /// </summary>
        internal static string Database_DatabaseSessionCache_CachedDbCommandTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_CachedDbCommandTimeoutInSeconds__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseSessionCache_CachedDbCommandTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_CachedDbCommandTimeoutInSeconds__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for CachedDbSessionTimeoutInSeconds under DatabaseSessionCache.
        /// </summary>
        internal static string Database_DatabaseSessionCache_CachedDbSessionTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_CachedDbSessionTimeoutInSeconds__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseSessionCache_CachedDbSessionTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_CachedDbSessionTimeoutInSeconds__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for MaxCachedDbSessionsPerConnectionString, the last DatabaseSessionCache
        /// setting.
        /// </summary>
        internal static string Database_DatabaseSessionCache_MaxCachedDbSessionsPerConnectionString__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_MaxCachedDbSessionsPerConnectionString__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseSessionCache_MaxCachedDbSessionsPerConnectionString__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseSessionCache_MaxCachedDbSessionsPerConnectionString__Label", resourceCulture);
            }
        }

        /// <summary>
        /// DatabaseTables group help text. Its settings are
        /// PopulateObjectTypeSpecificTargetBeforeCreatingIndexes and
        /// RepopulateCommonSourceInsteadOfDelete.
        /// </summary>
        internal static string Database_DatabaseTables__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseTables__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseTables__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseTables__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for the long segment PopulateObjectTypeSpecificTargetBeforeCreatingIndexes,
        /// resolved under the full four-part key.
        /// </summary>
        internal static string Database_DatabaseTables_PopulateObjectTypeSpecificTargetBeforeCreatingIndexes__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseTables_PopulateObjectTypeSpecificTargetBeforeCreatingIndexes__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseTables_PopulateObjectTypeSpecificTargetBeforeCreatingIndexes__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseTables_PopulateObjectTypeSpecificTargetBeforeCreatingIndexes__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for RepopulateCommonSourceInsteadOfDelete under DatabaseTables.
        /// </summary>
        internal static string Database_DatabaseTables_RepopulateCommonSourceInsteadOfDelete__HelpText {
            get {
                return ResourceManager.GetString("Database_DatabaseTables_RepopulateCommonSourceInsteadOfDelete__HelpText", resourceCulture);
            }
        }

        internal static string Database_DatabaseTables_RepopulateCommonSourceInsteadOfDelete__Label {
            get {
                return ResourceManager.GetString("Database_DatabaseTables_RepopulateCommonSourceInsteadOfDelete__Label", resourceCulture);
            }
        }

        /// <summary>
        /// MultilineTextSize sits directly under Database with no group segment, so its key has
        /// only two path parts before the suffix.
        /// </summary>
        internal static string Database_MultilineTextSize__HelpText {
            get {
                return ResourceManager.GetString("Database_MultilineTextSize__HelpText", resourceCulture);
            }
        }

        internal static string Database_MultilineTextSize__Label {
            get {
                return ResourceManager.GetString("Database_MultilineTextSize__Label", resourceCulture);
            }
        }

        /// <summary>
        /// NightlyMaintenance group help text. This group holds the most settings under Database,
        /// including a ChildLabel entry for TablesForFullStatsUpdatesInNightlyMaintenance.
        /// </summary>
        internal static string Database_NightlyMaintenance__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for CanPerformNightlyMaintenance under NightlyMaintenance.
        /// </summary>
        internal static string Database_NightlyMaintenance_CanPerformNightlyMaintenance__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_CanPerformNightlyMaintenance__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_CanPerformNightlyMaintenance__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_CanPerformNightlyMaintenance__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for NightlyMaintenanceHourLocalTime. The hour and minute are separate settings
        /// with separate keys; this getter supplies text only and applies no range to either.
        /// </summary>
        internal static string Database_NightlyMaintenance_NightlyMaintenanceHourLocalTime__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_NightlyMaintenanceHourLocalTime__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_NightlyMaintenanceHourLocalTime__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_NightlyMaintenanceHourLocalTime__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for NightlyMaintenanceMinuteLocalTime, the counterpart of the hour setting
        /// above.
        /// </summary>
        internal static string Database_NightlyMaintenance_NightlyMaintenanceMinuteLocalTime__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_NightlyMaintenanceMinuteLocalTime__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_NightlyMaintenanceMinuteLocalTime__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_NightlyMaintenanceMinuteLocalTime__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for RunAutomaticStateChangesDuringNightlyMaintenance. The next key,
        /// RunAutomaticStateChangesOnBackground, shares its beginning but is a different resource.
        /// </summary>
        internal static string Database_NightlyMaintenance_RunAutomaticStateChangesDuringNightlyMaintenance__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunAutomaticStateChangesDuringNightlyMaintenance__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_RunAutomaticStateChangesDuringNightlyMaintenance__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunAutomaticStateChangesDuringNightlyMaintenance__Label", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_RunAutomaticStateChangesOnBackground__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunAutomaticStateChangesOnBackground__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_RunAutomaticStateChangesOnBackground__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunAutomaticStateChangesOnBackground__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for RunUserGroupSynchronizationOnlyDuringNightlyMaintenance.
        /// </summary>
        internal static string Database_NightlyMaintenance_RunUserGroupSynchronizationOnlyDuringNightlyMaintenance__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunUserGroupSynchronizationOnlyDuringNightlyMaintenance__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_RunUserGroupSynchronizationOnlyDuringNightlyMaintenance__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_RunUserGroupSynchronizationOnlyDuringNightlyMaintenance__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for TablesForFullStatsUpdatesInNightlyMaintenance. This is the only Database
        /// entry here with a third suffix, besides its Label and HelpText.
        /// </summary>
        internal static string Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__ChildLabel {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__ChildLabel", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__HelpText {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__HelpText", resourceCulture);
            }
        }

        internal static string Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__Label {
            get {
                return ResourceManager.GetString("Database_NightlyMaintenance_TablesForFullStatsUpdatesInNightlyMaintenance__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Help text for the RetryBehavior group under Database. No RetryBehavior sub-setting keys
        /// appear among these getters.
        /// </summary>
        internal static string Database_RetryBehavior__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Caption for RetryBehavior, the last key in this class. Like every other getter here, it
        /// does a fresh culture-dependent lookup on each read.
        /// </summary>
        internal static string Database_RetryBehavior__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior__Label", resourceCulture);
            }
        }
    }
}
