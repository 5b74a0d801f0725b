namespace BriviNor.Structs.Input {
	using MFilesAPI;
	using Newtonsoft.Json;
	using System;

  public class FolderInfo {

    public FolderInfo() { }

    public FolderInfo(string path, bool isObjectFolder)
		{
			this.Path = path;
			this.IsObjectFolder = isObjectFolder;
      this.IsSpecialFolder = false;
		}
		public FolderInfo(MFFolderUIStateLocationType locationType)
		{
			this.IsSpecialFolder = true;
			this.LocationType = locationType;
		}
    #region Serializable MAGIC!
		/// <summary>
		/// Is this special folder (e.g. favorites) or not (folder path)
		/// </summary>
		public bool IsSpecialFolder;
		/// <summary>
		/// Folder container location, used when IsSpecialFolder is true.
		/// </summary>
		public MFFolderUIStateLocationType LocationType;
    /// <summary>
    /// Folder path, used when IsSpecialFolder is false.
    /// </summary>
		public string Path;
		/// <summary>
		/// Is this an object view folder or not.
		/// </summary>
		public bool IsObjectFolder;
    #endregion
  }
}
