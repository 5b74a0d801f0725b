using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The base of the identities of repository items (folders, objects, files, users and groups).
	/// Identities of the same kind are equal when their values are equal.
	/// </summary>
	[Serializable]
	[DataContract]
	[KnownType(typeof(ObjectIdentity))]
	[KnownType(typeof(ObjectVersionIdentity))]
	[KnownType(typeof(FolderIdentity))]
	[KnownType(typeof(FileIdentity))]
	[KnownType(typeof(FileVersionIdentity))]
	[KnownType(typeof(ObjectFileVersionIdentity))]
	[KnownType(typeof(Hosting.ExternalRepositories.UserIdentity))]
	[KnownType(typeof(Hosting.ExternalRepositories.UserGroupIdentity))]
	[KnownType(typeof(ObjectIndexer.RepositoryConnectionIdentity))]
	public abstract class Identity
	{
		protected Identity(string id)
		{
			this.Id = id;
		}

		/// <summary>
		/// The ID of the item in the repository.
		/// </summary>
		[DataMember]
		public string Id { get; private set; }

		/// <summary>
		/// True if the identity names an item (has an ID).
		/// </summary>
		public virtual bool IsValid()
		{
			return !string.IsNullOrEmpty(this.Id);
		}

		public override bool Equals(object obj)
		{
			return obj is Identity other && other.GetType() == this.GetType() && string.Equals(other.Key, this.Key);
		}

		public override int GetHashCode()
		{
			return (this.Key ?? "").GetHashCode();
		}

		public override string ToString()
		{
			return this.Key;
		}

		/// <summary>
		/// The values that make up the identity, as one string.
		/// </summary>
		protected virtual string Key => this.Id;
	}
}
