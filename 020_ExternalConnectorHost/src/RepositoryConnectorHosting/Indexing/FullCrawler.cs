using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Responsible for improved detection of deletes from the repository (because it checks the existence of items).
	/// </summary>
	public class FullCrawler
		: StatefulCrawler
	{
		public IFullCrawlerDisplayDataSource DisplayDataSource
		{
			get
			{
				return Crawler as IFullCrawlerDisplayDataSource;
			}
		}

		RemoteRef<IFullCrawler> FullCrawlerRef { get; set; }
		protected override ICrawler Crawler
		{
			get
			{
				return FullCrawlerRef?.Target;
			}
		}

		public FullCrawler(IFullCrawler FullCrawler)
		{
			FullCrawlerRef = RemoteRef.Wrap(FullCrawler);
		}

		/// <summary>
		/// Moves the position of this FullCrawler in the same way as IFullCrawler.MoveToFirstPosition().
		/// </summary>
		public void MoveToFirstPosition()
		{
			FullCrawlerRef?.Target.MoveToFirstPosition();
			// Update crawler position
			CurrentPosition = GetCurrentPosition();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			FullCrawlerRef.Release();
			FullCrawlerRef = null;
		}
	}
}
