using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a version of an object of the repository, or its latest version.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ObjectVersionIdentity : ObjectIdentity
	{
		/// <summary>
		/// Equality of object versions by type, ID and version.
		/// </summary>
		public static new IEqualityComparer<ObjectVersionIdentity> EqualityComparer { get; } = new VersionEqualityComparer();

		/// <summary>
		/// A given version of an object.
		/// </summary>
		/// <param name="sortKey">Orders the versions of the object: a later version has a greater key.</param>
		public ObjectVersionIdentity(string type, string id, string versionId, long sortKey) : base(type, id)
		{
			this.VersionId = versionId;
			this.SortKey = sortKey;
		}

		/// <summary>
		/// The latest version of an object (see <see cref="Hosting.ExternalRepositories.Latest"/>).
		/// </summary>
		internal ObjectVersionIdentity(string type, string id) : base(type, id)
		{
			this.IsLatest = true;
		}

		[DataMember]
		public string VersionId { get; private set; }

		[DataMember]
		public long SortKey { get; private set; }

		/// <summary>
		/// True if this stands for whichever version is the latest.
		/// </summary>
		[DataMember]
		public bool IsLatest { get; private set; }

		protected override string Key => base.Key + "/" + (this.IsLatest ? "latest" : this.VersionId);

		private class VersionEqualityComparer : IEqualityComparer<ObjectVersionIdentity>
		{
			public bool Equals(ObjectVersionIdentity x, ObjectVersionIdentity y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;
				return x.Equals(y);
			}

			public int GetHashCode(ObjectVersionIdentity obj)
			{
				return obj.GetHashCode();
			}
		}
	}
}
