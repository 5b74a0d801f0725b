using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The sub-folders and the objects of a folder.
	/// </summary>
	[Serializable]
	public class FolderContents
	{
		public FolderContents()
		{
		}

		public FolderContents(IEnumerable<ObjectVersionData> objects, IEnumerable<FolderData> folders)
		{
			this.Objects.AddRange(objects);
			this.Folders.AddRange(folders);
		}

		public List<FolderData> Folders { get; } = new List<FolderData>();

		public List<ObjectVersionData> Objects { get; } = new List<ObjectVersionData>();
	}
}
