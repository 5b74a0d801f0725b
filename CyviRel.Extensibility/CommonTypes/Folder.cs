using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A folder on the path of an object: a view of an external repository folder.
	/// </summary>
	[Serializable]
	public class Folder
	{
		public FolderViewInfo Info { get; } = new FolderViewInfo();

		public void SetExternalRepositoryID(ExternalRepositoryID id)
		{
			this.Info.ExternalViewID = id;
		}
	}

	[Serializable]
	public class FolderViewInfo
	{
		public ExternalRepositoryID ExternalViewID { get; set; }
	}
}
