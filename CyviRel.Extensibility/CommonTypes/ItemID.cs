using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies an item of the vault: by its ID, or, for an item of an external repository (unmanaged),
	/// by its repository connection and its ID in that repository.
	/// </summary>
	[Serializable]
	[DataContract]
	[KnownType(typeof(ObjID))]
	[KnownType(typeof(ObjVer))]
	public class ItemID : ExternalRepositoryID
	{
		/// <summary>
		/// Compares items by ID, or by repository connection and repository ID for unmanaged items.
		/// </summary>
		public static IEqualityComparer<ItemID> EqualityComparer { get; } = new ItemIDEqualityComparer();

		[DataMember]
		public int ID { get; set; }

		public bool IsUnmanaged => !string.IsNullOrEmpty(this.RepositoryConnectionId);

		public static ItemID Unmanaged(string repositoryConnectionId, string repositoryItemId)
		{
			return new ItemID { RepositoryConnectionId = repositoryConnectionId, RepositoryItemId = repositoryItemId };
		}

		public override string ToString()
		{
			return this.IsUnmanaged ? this.RepositoryConnectionId + ":" + this.RepositoryItemId : this.ID.ToString();
		}

		private class ItemIDEqualityComparer : IEqualityComparer<ItemID>
		{
			public bool Equals(ItemID x, ItemID y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;
				if (x.IsUnmanaged || y.IsUnmanaged)
					return string.Equals(x.RepositoryConnectionId, y.RepositoryConnectionId) && string.Equals(x.RepositoryItemId, y.RepositoryItemId);
				return x.ID == y.ID;
			}

			public int GetHashCode(ItemID obj)
			{
				return obj.IsUnmanaged ? (obj.RepositoryConnectionId + ":" + obj.RepositoryItemId).GetHashCode() : obj.ID.GetHashCode();
			}
		}
	}
}
