using System;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable()]
    public class FolderListingColumn
    {
        /// <summary>
        /// Column title.
        /// </summary>
        public string Name;

        /// <summary>
        /// Column Id.
        /// </summary>
        public Int64 ID;

        /// <summary>
        /// If column is visible in UI.
        /// </summary>
        public Boolean Visible;

        /// <summary>
        /// Column width on row.
        /// </summary>
        public int Width;

        /// <summary>
        /// Column flags. MFFolderListingColumnFlags
        /// </summary>
        public MFFolderListingColumnFlags Flags;

        /// <summary>
        /// Column position.
        /// </summary>
        public int Position;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FolderListingColumn()
        {

        }

        /// <summary>
        /// Property constructor
        /// </summary>
        public FolderListingColumn(MFilesAPI.FolderListingColumn folderListingColumn)
        {
            this.Name = folderListingColumn.Name;
            this.ID = folderListingColumn.ID;
            this.Visible = folderListingColumn.Visible;
            this.Width = folderListingColumn.Width;
            this.Flags = folderListingColumn.Flags;
            this.Position = folderListingColumn.Position;
        }

    }
}
