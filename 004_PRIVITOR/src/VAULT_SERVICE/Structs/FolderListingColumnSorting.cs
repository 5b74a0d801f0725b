using System;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable()]
    public class FolderListingColumnSorting
    {
        /// <summary>
        /// Column Id.
        /// </summary>
        public Int32 ID;

        /// <summary>
        /// The index where this column is sorted.
        /// </summary>
        public Int32 Index;

        /// <summary>
        /// True if this column is sorted ascending.
        /// </summary>
        public Boolean SortAscending;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FolderListingColumnSorting()
        {
        }

        /// <summary>
        /// Property constructor
        /// </summary>
        public FolderListingColumnSorting(MFilesAPI.FolderListingColumnSorting columnSoringInfo)
        {
            this.ID = columnSoringInfo.ID;
            this.Index = columnSoringInfo.Index;
            this.SortAscending = columnSoringInfo.SortAscending;
        }
    }
}
