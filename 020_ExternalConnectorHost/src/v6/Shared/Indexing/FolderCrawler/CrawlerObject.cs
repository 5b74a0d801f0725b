/*
 * Pairs an object version's data with the folder it was found in. Its identity comes from Data, so
 * a default instance has a null Identity. Ordering uses ConsistentObjectVersionIdentityComparer,
 * while equality and hashing use Identity alone and ignore Parent.
 */
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	internal struct CrawlerObject
		: System.IComparable<CrawlerObject>
	{
		/// <summary>
		/// Legacy items carry only an identity, wrapped in fresh data, and have no parent folder.
		/// </summary>
		internal static CrawlerObject Legacy(ObjectVersionIdentity identity)
		{
			return new CrawlerObject(new ObjectVersionData(identity), null);
		}

		internal CrawlerObject(ObjectVersionData data, CrawlerFolder parent)
		{
			this.Data = data;
			this.Parent = parent;
		}

		internal ObjectVersionIdentity Identity
		{
			get
			{
				return this.Data?.Identity;
			}
		}
		internal ObjectVersionData Data { get; private set;}
		internal CrawlerFolder Parent { get; private set; }
		internal bool HasParent
		{
			get
			{
				return this.Parent != null;
			}
		}

		public int CompareTo(CrawlerObject other)
		{
			return this.CompareObjectVersionIdentities(this.Identity, other.Identity);
		}

		public override bool Equals(object obj)
		{
			return this.Identity.Equals(((CrawlerObject)obj).Identity);
		}

		public override int GetHashCode()
		{
			return this.Identity.GetHashCode();
		}

		private int CompareObjectVersionIdentities(ObjectVersionIdentity x, ObjectVersionIdentity y)
		{
			return ConsistentObjectVersionIdentityComparer.Comparer.Compare(x, y); 
		}
	}
}
