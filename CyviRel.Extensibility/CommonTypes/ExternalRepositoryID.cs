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

		/// <summary>
		/// The repository connection; empty for an item of the vault itself.
		/// </summary>
		public string RepositoryConnectionId { get; set; } = "";

		public string RepositoryItemId { get; set; } = "";

		public override string ToString()
		{
			return this.RepositoryConnectionId + ":" + this.RepositoryItemId;
		}
	}
}
