/*
 * Lists the mutually exclusive ways a hyphen can be treated, one value per setting, because the
 * enum has no [Flags]. Undefined is 0, so an unset field holds it, and the editor hides it.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.FullTextSearch
{
	// https://tech.dtsearch.com/doc/3446/hyphens-as-ignore
	public enum DtSearchHyphenSettings
	{
		[JsonConfEditor(Hidden = true)]
		Undefined = 0,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Search_FullTextSearch_HyphenSettings_HyphenAsIgnore")]
		HyphenAsIgnore = 1,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Search_FullTextSearch_HyphenSettings_HyphenAsHyphen")]
		HyphenAsHyphen = 2,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Search_FullTextSearch_HyphenSettings_HyphenAsSpace")]
		HyphenAsSpace = 3,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Search_FullTextSearch_HyphenSettings_HyphenAsAll")]
		HyphenAsAll = 4,
	}
}
