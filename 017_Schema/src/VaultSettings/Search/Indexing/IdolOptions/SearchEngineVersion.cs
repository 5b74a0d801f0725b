/*
 * Names the selectable engine versions. Without explicit values, V10 is 0 and so is the default.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions
{
	public enum IdolVersion
	{
		V10,
		V11,
		V12
	}
}
