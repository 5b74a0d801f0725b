/*
 * Represents a folder in a crawl as an immutable record of its identity, parent link, processed
 * flag and share of its parent's weight. The factory methods set that share: a root gets 1.0,
 * while legacy and temporary nodes get NaN. GetWeigth walks up the parent chain, multiplying
 * shares until it finds a known weight or a node with no parent. Equality, hashing and the shared
 * comparer look only at Identity, so two nodes with different parents or flags count as equal.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	internal class CrawlerFolder
	{
		internal static CrawlerFolder Legacy(FolderIdentity identity)
		{
			return new CrawlerFolder(identity, null, false, double.NaN);
		}

		internal static CrawlerFolder Root(FolderIdentity identity)
		{
			return new CrawlerFolder(identity, null, false, 1.0);
		}

		internal static CrawlerFolder Temporary(FolderIdentity identity, CrawlerFolder parent)
		{
			return new CrawlerFolder(identity, parent, false, double.NaN);
		}

		internal CrawlerFolder(FolderIdentity identity, CrawlerFolder parent, bool alreadyProcessed, double weigthShareWithinParent)
		{
			Identity = identity;
			Parent = parent;
			Processed = alreadyProcessed;
			DefaultWeigthShareWithinParent = weigthShareWithinParent;
		}

		internal FolderIdentity Identity { get; private set; }
		internal CrawlerFolder Parent { get; private set; }
		internal bool Processed { get; private set; }

		/// <summary>
		/// Returns a copy with Processed set and leaves this instance unchanged.
		/// </summary>
		internal CrawlerFolder AsProcessed()
		{
			return new CrawlerFolder(this.Identity, this.Parent, true, this.DefaultWeigthShareWithinParent);
		}

		public static readonly IComparer<CrawlerFolder> ConsistentOrderComparer = new ConsistenComparerImpl();

		public double DefaultWeigthShareWithinParent { get; }

		/// <summary>
		/// Example: with no known weights, a child with share 0.5 under a root gives 0.5, and a
		/// grandchild with share 0.25 gives 0.125. A NaN share anywhere between this node and the
		/// first known or parentless ancestor makes the result NaN.
		/// </summary>
		public double GetWeigth(Dictionary<FolderIdentity, double> knownWeigths)
		{
			double thisWeight;
			if (knownWeigths != null &&
				knownWeigths.TryGetValue(this.Identity, out thisWeight))
				return thisWeight;

			if (this.Parent != null)
				return this.Parent.GetWeigth(knownWeigths) * DefaultWeigthShareWithinParent;

			return 1.0;
		}

		public override bool Equals(object obj)
		{
			return this.Identity.Equals(((CrawlerFolder)obj).Identity);
		}

		public override int GetHashCode()
		{
			return this.Identity.GetHashCode();
		}

		class ConsistenComparerImpl : IComparer<CrawlerFolder>
		{
			public int Compare(CrawlerFolder x, CrawlerFolder y)
			{
				return FolderIdentity.Comparer.Compare(x.Identity, y.Identity);
			}
		}
	}
}
