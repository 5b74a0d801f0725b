using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The data of a folder that a connector returns.
	/// </summary>
	[Serializable]
	public class FolderData
	{
		public bool IsRoot { get; set; }

		public FolderData(FolderIdentity identity)
		{
			this.Identity = identity;
		}

		public FolderIdentity Identity { get; }

		public FolderInfo FolderInfo { get; set; }

		/// <summary>
		/// The object that stands for the folder, if the folder is also an object.
		/// </summary>
		public ObjectVersionData ObjectData { get; set; }

		public IEnumerable<Permissions> Permissions { get; set; }

		public bool IsValid()
		{
			return this.Identity != null && this.Identity.IsValid();
		}
	}

	[Serializable]
	public class FolderInfo
	{
		public FolderIdentity Identity { get; set; }

		public string Name { get; set; }

		public string IconId { get; set; }

		public RepositoryPath Path { get; set; }

		/// <summary>
		/// True for the root folder of the repository.
		/// </summary>
		public bool IsRoot { get; set; }

		public bool IsValid()
		{
			return this.Identity != null && this.Identity.IsValid();
		}
	}
}
