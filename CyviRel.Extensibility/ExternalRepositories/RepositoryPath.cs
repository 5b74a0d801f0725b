using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A path of folders from the root of the repository.
	/// </summary>
	[Serializable]
	public class RepositoryPath
	{
		public string DisplayName { get; set; }

		public List<FolderIdentity> Folders { get; set; } = new List<FolderIdentity>();
	}
}
