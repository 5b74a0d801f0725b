using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel
{
	/// <summary>
	/// Specifies whether and how to to check for documents that are versionless,
	/// or are checked out and hence have multiple versions. (This applies only on
	/// an item level; it is not required for property groupings.)
	/// </summary>
	public enum LatestVersionSearchMode
	{
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Undefined")]
		Undefined = 0,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOnly")]
		CheckedInOnly = 1,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrOutToMe")]
		CheckedInOrOutToMe = 2,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInOrInitialOutToMe")]
		CheckedInOrInitialOutToMe = 3,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedOutToMe")]
		CheckedOutToMe = 4,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_InitialCheckedOutToMe")]
		InitialCheckedOutToMe = 5,


		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_CheckedInAndOut")]
		CheckedInAndOut = 6,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_LatestVersionSearchMode_Omit")]
		Omit = 7,
	}
}
