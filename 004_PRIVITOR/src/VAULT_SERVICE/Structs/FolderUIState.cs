using MFilesAPI;

namespace BriviNor.Structs
{
    public class FolderUIState
    {
        /// <summary>
        /// Bottom pane bar is minimized.
        /// </summary>
        public bool BottomPaneBarMinimized;

        /// <summary>
        /// Search hits will be highlighted in the preview.
        /// </summary>
        public bool HitHighlightingEnabled;

        /// <summary>
        /// Current folder listing settings. Visible columns, sortings, positions, widths, etc.
        /// </summary>
        public FolderListingUIState ListingUIState;

        /// <summary>
        /// The metadata editor is shown in the right pane instead of edit mode.
        /// </summary>
        public bool MetadataEditorInRightPane;

        /// <summary>
        /// The height of the preview.
        /// </summary>
        public int RelativeBottomPaneHeight;

        /// <summary>
        /// The width of the right pane.
        /// </summary>
        public int RelativeRightPaneWidth;

        /// <summary>
        /// The right pane bar is minimized.
        /// </summary>
        public bool RightPaneBarMinimized;

        /// <summary>
        /// The bottom pane bar visible.
        /// </summary>
        public bool ShowBottomPaneBar;

        /// <summary>
        /// The right pane bar is visible.
        /// </summary>
        public bool ShowRightPaneBar;

        public FolderUIState()
        {
        }

        /// <summary>
        /// Property constructor
        /// </summary>
        public FolderUIState(MFilesAPI.FolderUIState folderUIState)
        {
            this.BottomPaneBarMinimized = folderUIState.BottomPaneBarMinimized;
            this.HitHighlightingEnabled = folderUIState.HitHighlightingEnabled;
            this.ListingUIState = new FolderListingUIState(folderUIState.ListingUIState);
            this.MetadataEditorInRightPane = folderUIState.MetadataEditorInRightPane;
            this.RelativeBottomPaneHeight = folderUIState.RelativeBottomPaneHeight;
            this.RelativeRightPaneWidth = folderUIState.RelativeRightPaneWidth;
            this.RightPaneBarMinimized = folderUIState.RightPaneBarMinimized;
            this.ShowBottomPaneBar = folderUIState.ShowBottomPaneBar;
            this.ShowRightPaneBar = folderUIState.ShowRightPaneBar;
        }
    }
}
