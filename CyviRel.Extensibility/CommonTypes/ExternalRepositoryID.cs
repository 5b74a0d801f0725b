using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies an item of an external repository: the repository connection and the item's ID in the repository.
	/// </summary>
	[Serializable]
	public class ExternalRepositoryID
	{
		public ExternalRepositoryID()
		{
		}

		public ExternalRepositoryID(string repositoryConnectionId, string repositoryItemId)
		{
			this.RepositoryConnectionId = repositoryConnectionId;
			this.RepositoryItemId = repositoryItemId;
		}

		public string RepositoryConnectionId { get; set; }

		public string RepositoryItemId { get; set; }

		public override string ToString()
		{
			return this.RepositoryConnectionId + ":" + this.RepositoryItemId;
		}
	}
}
