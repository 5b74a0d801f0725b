using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
	/// <summary>
	/// A nullable flag whose editor default is "not set".
	/// </summary>
	public enum BoolOrNotSet
	{
		NotSet
	}
}

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel
{
	/// <summary>
	/// Whether a view level uses an option; Unknown leaves the server's default.
	/// </summary>
	public enum UseOption
	{
		[JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_Default")]
		Unknown = 0,

		[JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_Use")]
		Use = 1,

		[JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_DoNotUse")]
		DoNotUse = 2
	}
}
