/*
 * Configures client search behaviour under MFShell in the registry JSON. Three nullable flags
 * default to true in the editor, and two enum settings choose how results are paged and how their
 * count is fetched.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Search
{
	[DataContract]
	public class SearchNode
	{
		[DataMember(Name = "facetSearchEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Search_FacetSearchEnabled", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.FacetSearchEnabled")]
		public bool? FacetSearchEnabled { get; set; }

		[DataMember(Name = "multiPhaseSearchEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Search_MultiPhaseSearchEnabled", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.MultiPhaseSearchEnabled")]
		public bool? MultiPhaseSearchEnabled { get; set; }

		[DataMember(Name = "multiVaultSearchEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Search_MultiVaultSearchEnabled", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.MultiVaultSearchEnabled")]
		public bool? MultiVaultSearchEnabled { get; set; }

		/// <summary>
		/// Holds a SearchResultsUiMode choice rather than a flag, with PagingOnScrolingToEnd as its
		/// editor default. Being non-nullable, it is never unset, and because EmitDefaultValue is
		/// false, its zero value is left out of the output.
		/// </summary>
		[DataMember(Name = "pagingSearchResultsEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Search_PagingSearchResultsEnabled", DefaultValue = SearchResultsUiMode.PagingOnScrolingToEnd)]
		[JsonMapping("RegistryJson", "$.MFShell.PagingSearchResultsEnabled")]
		public SearchResultsUiMode PagingSearchResultsEnabled { get; set; }

		/// <summary>
		/// Follows the same pattern with SearchResultsCountMode and an editor default of Always;
		/// its zero value is likewise omitted when serialized.
		/// </summary>
		[DataMember(Name = "gettingSearchResultsCountMode", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Search_GettingSearchResultsCountMode", DefaultValue = SearchResultsCountMode.Always)]
		[JsonMapping("RegistryJson", "$.MFShell.GettingSearchResultsCountMode")]
		public SearchResultsCountMode GettingSearchResultsCountMode { get; set; }
	}
}
