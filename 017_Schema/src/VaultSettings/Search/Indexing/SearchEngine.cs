/*
 * Identifies the search engine. None is an alias of Undefined and both are 0, so ToString on 0 may
 * print either name. DtSearch and AzureSearch have labels but are hidden. Goldfish has an editor
 * attribute with no label or resource prefix.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing
{
	public enum SearchEngine
	{
		[JsonConfEditor(Hidden = true)]
		Undefined = 0,

		[JsonConfEditor(Hidden = true)]
		None = Undefined,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_SearchEngine_DtSearch",
			Hidden = true)]
		DtSearch = 1,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_SearchEngine_Idol")]
		Idol = 2,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_SearchEngine_AzureSearch",
			Hidden = true)]
		AzureSearch = 3,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_SearchEngine_SmartSearch")]
		SmartSearch = 4,

		[JsonConfEditor]
		Goldfish = 5,
	}
}
