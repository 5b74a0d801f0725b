/*
 * Moves folder view state between the vault's view operations and the web-side FolderUIState
 * structs. Reading and resetting both branch the same way: a special folder is addressed by its
 * location type, while a regular folder has its path converted to FolderDefs and is passed with
 * its object-folder flag. Updating runs the other way, copying pane settings, column sortings and
 * column layout from a web struct onto a vault state object the caller already holds. None of
 * these methods saves the state back to the vault.
 */
using BriviNor.Structs;
using BriviNor.Structs.Input;
using MFilesAPI;
using System;
using System.Linq;

namespace PRIVITOR.Utils
{
    public class FolderUIStateProvider
    {
        /// <summary>
        /// Passes both default flags through to the vault's reset call unchanged and wraps the
        /// result in the web struct, so unlike GetUIState the caller receives the web type.
        /// </summary>
        public static BriviNor.Structs.FolderUIState ResetFolderUIState(FolderInfo folderInfo, bool isProgramDefault, bool isCommonDefault
            , MivaLia.LogicContext logicContext)
        {
            BriviNor.Structs.FolderUIState folderUIState = null;
            if (folderInfo.IsSpecialFolder)
            {
                folderUIState = new BriviNor.Structs.FolderUIState(logicContext.Vault.ViewOperations.ResetFolderUIStateForSpecialLocation(isProgramDefault, isCommonDefault, folderInfo.LocationType));
            }
            else
            {
                FolderDefs folderDefs = PRIVITOR.Utils.FolderDefConverter.ToFolderDefs(folderInfo.Path);
                folderUIState = new BriviNor.Structs.FolderUIState(logicContext.Vault.ViewOperations.ResetFolderUIStateForFolder(isProgramDefault, isCommonDefault, folderDefs, folderInfo.IsObjectFolder));
            }

            return folderUIState;
        }

        /// <summary>
        /// Returns UI state of given folder.
        /// </summary>
        /// <param name="folderInfo"></param>
        /// <returns></returns>
        public static MFilesAPI.FolderUIState GetUIState(FolderInfo folderInfo, bool allowDynamicTypeAndClassFolders, MivaLia.LogicContext logicContext, bool commonUIState = false)
        {
            // Delegates to the three-argument overload. C# prefers that overload because it needs
            // no default argument, so this call does not recurse.
            return GetUIState(folderInfo, commonUIState, logicContext);
        }

        /// <summary>
        /// Passes commonUIState to the vault for both special and regular folders. The vault object
        /// returned is the type UpdateMFFolderUIState takes as its target.
        /// </summary>
        public static MFilesAPI.FolderUIState GetUIState(FolderInfo folderInfo, bool commonUIState, MivaLia.LogicContext logicContext)
        {
            MFilesAPI.FolderUIState mfFolderUIState = null;
            if (folderInfo.IsSpecialFolder)
            {
                mfFolderUIState = logicContext.Vault.ViewOperations.GetFolderUIStateForSpecialLocation(commonUIState, folderInfo.LocationType);
            }
            else
            {
                FolderDefs folderDefs = PRIVITOR.Utils.FolderDefConverter.ToFolderDefs(folderInfo.Path);
                mfFolderUIState = logicContext.Vault.ViewOperations.GetFolderUIStateForFolder(commonUIState, folderDefs, folderInfo.IsObjectFolder);
            }
            return mfFolderUIState;
        }

        /// <summary>
        /// Updates M-Files UI State based on Web structs
        /// </summary>
        /// <param name="mfFolderUIState"></param>
        /// <param name="folderUIState"></param>
        public static void UpdateMFFolderUIState(MFilesAPI.FolderUIState mfFolderUIState, BriviNor.Structs.FolderUIState folderUIState)
        {
            mfFolderUIState.BottomPaneBarMinimized = folderUIState.BottomPaneBarMinimized;
            mfFolderUIState.HitHighlightingEnabled = folderUIState.HitHighlightingEnabled;
            mfFolderUIState.MetadataEditorInRightPane = folderUIState.MetadataEditorInRightPane;
            mfFolderUIState.RelativeBottomPaneHeight = folderUIState.RelativeBottomPaneHeight;
            mfFolderUIState.RelativeRightPaneWidth = folderUIState.RelativeRightPaneWidth;
            mfFolderUIState.RightPaneBarMinimized = folderUIState.RightPaneBarMinimized;
            mfFolderUIState.ShowBottomPaneBar = folderUIState.ShowBottomPaneBar;
            mfFolderUIState.ShowRightPaneBar = folderUIState.ShowRightPaneBar;

            // Sortings are rebuilt in a fresh collection that replaces the existing one, so any
            // sorting missing from the web struct is dropped.
            var columnSortings = new MFilesAPI.FolderListingColumnSortings();

            foreach (var columnSorting in folderUIState.ListingUIState.ColumnSortings)
            {
                var foundColumnSorting = new MFilesAPI.FolderListingColumnSortingClass();
                foundColumnSorting.ID = columnSorting.ID;
                foundColumnSorting.SortAscending = columnSorting.SortAscending;
                foundColumnSorting.Index = columnSorting.Index;

                columnSortings.Add(columnSorting.Index, foundColumnSorting);
            }
            mfFolderUIState.ListingUIState.ColumnSortings = columnSortings;

            //Sort column order list
            folderUIState.ListingUIState.Columns.Sort(
                delegate(BriviNor.Structs.FolderListingColumn x, BriviNor.Structs.FolderListingColumn y)
                {
                    // Sorts the caller's list in place, so the web struct is changed as a side
                    // effect. The renumbering loop below depends on this order.
                    return x.Position.CompareTo(y.Position);
                }
            );

            //Make sure there is no holes in position of the columns
            int columnPos = 0;
            // After sorting, each column's position becomes its index in the list, because
            // Position - (Position - columnPos) equals columnPos. For example, positions 0, 2, 5
            // become 0, 1, 2.
            foreach (var webColumn in folderUIState.ListingUIState.Columns)
            {
                if (webColumn.Position != columnPos)
                {
                    //fix
                    webColumn.Position = webColumn.Position - (webColumn.Position - columnPos);
                }
                columnPos++;
            }

            bool foundColumn = false;
            // Only columns already in the vault state are updated, each matched by ID through a
            // linear scan of the web list. Web columns with no vault match are ignored, not added.
            foreach (var mfColumn in mfFolderUIState.ListingUIState.Columns)
            {
                foundColumn = false;
                foreach (var webColumn in folderUIState.ListingUIState.Columns)
                {
                    if (mfColumn.ID == webColumn.ID)
                    {
                        foundColumn = true;
                        mfColumn.Position = webColumn.Position;
                        mfColumn.Visible = webColumn.Visible;
                        mfColumn.Width = (int)webColumn.Width;
                        break;
                    }
                }
                // Vault columns that the web list doesn't mention are hidden, so the web list
                // decides the full visible set.
                if (foundColumn == false)
                {
                    mfColumn.Visible = false;
                }
            }
        }
    }
}
