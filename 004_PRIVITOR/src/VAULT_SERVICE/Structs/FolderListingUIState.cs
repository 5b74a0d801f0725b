/*
 * Copies an M-Files folder listing UI state, its columns and its column sortings, into
 * serializable lists.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable()]
    public class FolderListingUIState
    {
        /// <summary>
        /// Ordered column list with visible and placenent information.
        /// </summary>
        public List<FolderListingColumn> Columns;

        /// <summary>
        /// Columns and sorting direction for sorted columns.
        /// </summary>
        public List<FolderListingColumnSorting> ColumnSortings;

        /// <summary>
        /// Leaves both lists null, unlike the converting constructor below.
        /// </summary>
        public FolderListingUIState()
        {
        }

        /// <summary>
        /// Property constructor
        /// </summary>
        public FolderListingUIState(MFilesAPI.FolderListingUIState folderListingUIState)
        {
            // Both lists are rebuilt in source order, sortings before columns, and each entry is
            // converted by its own wrapper type.
            this.ColumnSortings = new List<FolderListingColumnSorting>();
            this.Columns = new List<FolderListingColumn>();
            foreach (MFilesAPI.FolderListingColumnSorting columnSortings in folderListingUIState.ColumnSortings)
            {
                this.ColumnSortings.Add(new FolderListingColumnSorting(columnSortings));
            }
            foreach (MFilesAPI.FolderListingColumn folderListingColumn in folderListingUIState.Columns)
            {
                this.Columns.Add(new FolderListingColumn(folderListingColumn));
            }
        }
    }
}
