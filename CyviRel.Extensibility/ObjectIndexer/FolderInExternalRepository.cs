using System;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.ObjectIndexer
{
	/// <summary>
	/// A folder of a repository connection.
	/// </summary>
	[Serializable]
	public class FolderInExternalRepository
	{
		public RepositoryConnectionIdentity RepositoryConnectionId { get; set; }

		public FolderIdentity FolderId { get; set; }
	}

	/// <summary>
	/// Identifies a repository connection.
	/// </summary>
	[Serializable]
	[DataContract]
	public class RepositoryConnectionIdentity : Identity
	{
		public RepositoryConnectionIdentity(string id) : base(id)
		{
		}
	}
}
