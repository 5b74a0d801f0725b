using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The data of an object version that a connector returns: the parts that the request asked for.
	/// </summary>
	[Serializable]
	public class ObjectVersionData
	{
		public ObjectVersionData(ObjectVersionIdentity identity)
		{
			this.Identity = identity;
		}

		public ObjectVersionIdentity Identity { get; }

		public ObjectVersionInfo ObjectVersionInfo { get; set; }

		public PropertyValueCollection Properties { get; set; }

		public IEnumerable<Permissions> Permissions { get; set; }

		/// <summary>
		/// Where the object is in the repository's folders.
		/// </summary>
		public Location Location { get; set; }

		public IndexingInfo IndexingInfo { get; set; }

		public bool IsValid()
		{
			return this.Identity != null && this.Identity.IsValid();
		}
	}

	/// <summary>
	/// A place in the repository's folder tree.
	/// </summary>
	[Serializable]
	public class Location
	{
		public RepositoryPath Path { get; set; }

		public string IconId { get; set; }
	}

	/// <summary>
	/// What the search indexer needs to know of an object version.
	/// </summary>
	[Serializable]
	public class IndexingInfo
	{
		/// <summary>
		/// When the object last changed in a way that the index must see.
		/// </summary>
		public DateTime? LastChange { get; set; }
	}
}
