using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies an object: its object type and its ID (or its repository ID, for an unmanaged object).
	/// </summary>
	[Serializable]
	[DataContract]
	[KnownType(typeof(ObjVer))]
	public class ObjID : ItemID
	{
		/// <summary>
		/// Compares objects by type and identity.
		/// </summary>
		public static new IEqualityComparer<ObjID> EqualityComparer { get; } = new ObjIDEqualityComparer();

		[DataMember]
		public int Type { get; set; }

		public static ObjID Unmanaged(int type, string repositoryConnectionId, string repositoryItemId)
		{
			return new ObjID { Type = type, RepositoryConnectionId = repositoryConnectionId, RepositoryItemId = repositoryItemId };
		}

		public override string ToString()
		{
			return this.Type + "-" + base.ToString();
		}

		private class ObjIDEqualityComparer : IEqualityComparer<ObjID>
		{
			public bool Equals(ObjID x, ObjID y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;
				return x.Type == y.Type && ItemID.EqualityComparer.Equals(x, y);
			}

			public int GetHashCode(ObjID obj)
			{
				return obj.Type ^ ItemID.EqualityComparer.GetHashCode(obj);
			}
		}
	}
}
