/*
 * Carries folder info, its UI state and two save-scope flags.
 */
namespace BriviNor.Structs.Input
{
	public class UIStateSaveInfo
	{
		public FolderInfo FolderInfo;
		public FolderUIState UIState;
		public bool ResetSettingsOfAllUsers;
		public bool SaveAsCommonSettings;
	}
}
