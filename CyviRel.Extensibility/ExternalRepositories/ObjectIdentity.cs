using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies an object of the repository by its type and ID, any version.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ObjectIdentity : Identity
	{
		/// <summary>
		/// Orders objects by type and ID (ordinal), ignoring versions.
		/// </summary>
		public static IComparer<ObjectIdentity> Comparer { get; } = Comparer<ObjectIdentity>.Create(CompareObjects);

		/// <summary>
		/// Equality of objects by type and ID, ignoring versions.
		/// </summary>
		public static IEqualityComparer<ObjectIdentity> EqualityComparer { get; } = new ObjectEqualityComparer();

		public ObjectIdentity(string type, string id) : base(id)
		{
			this.Type = type;
		}

		/// <summary>
		/// The object type in the repository.
		/// </summary>
		[DataMember]
		public string Type { get; private set; }

		protected override string Key => this.Type + "/" + this.Id;

		private static int CompareObjects(ObjectIdentity x, ObjectIdentity y)
		{
			if (ReferenceEquals(x, y))
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;
			int diff = string.CompareOrdinal(x.Type, y.Type);
			return diff != 0 ? diff : string.CompareOrdinal(x.Id, y.Id);
		}

		private class ObjectEqualityComparer : IEqualityComparer<ObjectIdentity>
		{
			public bool Equals(ObjectIdentity x, ObjectIdentity y)
			{
				return CompareObjects(x, y) == 0;
			}

			public int GetHashCode(ObjectIdentity obj)
			{
				return ((obj.Type ?? "") + "/" + obj.Id).GetHashCode();
			}
		}
	}
}
