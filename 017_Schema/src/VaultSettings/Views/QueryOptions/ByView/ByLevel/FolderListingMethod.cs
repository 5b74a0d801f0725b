using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel
{
	/// <summary>
	/// Specifies the method that the the SDK's <code>ViewQueryOptionsByLevel</code> object uses to list items on the level.
	/// </summary>
	public enum FolderListingMethod
	{
		/// <summary>
		/// The SDK dynamically determines the method used to list the folder listing.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_FolderListingMethod_Dynamic")]
		Dynamic = 0,

		/// <summary>
		/// The SDK retrieves all items at this level, then tests each one in turn
		/// to group them into subfolders.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValue")]
		TestEachValue = 1,

		/// <summary>
		/// The SDK retrieves all the different values at this level using a 
		/// Select Distinct query, then tests each one in turn to make subfolders.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_FolderListingMethod_GetValuesByDistinctUse")]
		GetValuesByDistinctUse = 2,

		/// <summary>
		/// The SDK issues one search query per folder, to determine whether it contains 
		/// content; it creates subfolders for everything that does. This method does not cause 
		/// empty folders to be listed; it also always uses indexed Search queries ignoring 
		/// whether the data type in question is indexed or not.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_QueryOptions_ByView_Levels_FolderListingMethod_TestEachValueWithSeparateQueries")]
		TestEachValueWithSeparateQueries = 3,
	}
}
