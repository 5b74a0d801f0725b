/*
 * Holds two editor-facing enums for search results: one for how the result count is handled, and
 * one for how further results are paged in the UI. Every member gets its text from the same Label
 * placeholder and its own ResourceIdPrefix.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;

using MFiles.VAF.Configuration.JsonEditor.ConfigurationElements;
using MFiles.VAF.Configuration.Logic;
using Newtonsoft.Json;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonEditor.ManagedVaultAccess;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.AdminConfigurations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Search
{
    /// <summary>
    /// Undefined takes 0, so an unset field or default(SearchResultsCountMode) lands on a value the
    /// editor hides. The selectable modes start at 1 and run to 4.
    /// </summary>
    public enum SearchResultsCountMode
    {
        [JsonConfEditor(Hidden = true)]
        Undefined = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsCountMode_Disabled")]
        Disabled = 1,
        
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsCountMode_Automatic")]
        Automatic = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsCountMode_Explicit")]
        Explicit = 3,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsCountMode_Always")]
        Always = 4
    }

    /// <summary>
    /// Unlike the count mode, this enum has no hidden placeholder. Its 0 is ShowMoreOnly, so an
    /// unset value selects a real, visible option.
    /// </summary>
    public enum SearchResultsUiMode
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsUiMode_ShowMoreOnly")]
        ShowMoreOnly = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsUiMode_PagingAfterShowMore")]
        PagingAfterShowMore = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsUiMode_PagingOnly")]
        PagingOnly = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsUiMode_NoPaging")]
        NoPaging = 3,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_Search_SearchResultsUiMode_PagingOnScrolingToEnd")]
        PagingOnScrolingToEnd = 4
    }
}
