using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies an item of an external repository: the repository connection and the item's ID in the repository.
	/// </summary>
	[Serializable]
	[DataContract]
	[KnownType(typeof(ItemID))]
	[KnownType(typeof(ObjID))]
	[KnownType(typeof(ObjVer))]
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
		[DataMember]
		public string RepositoryConnectionId { get; set; } = "";

		[DataMember]
		public string RepositoryItemId { get; set; } = "";

		public override string ToString()
		{
			return this.RepositoryConnectionId + ":" + this.RepositoryItemId;
		}
	}
}
