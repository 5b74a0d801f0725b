using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Responsible for reading changes to items from repository side.
	/// Delta crawler is is useful for regularly periodically updating solution indexes.
	/// </summary>
	public class DeltaCrawler
		: StatefulCrawler
	{
		public IDeltaCrawlerDisplayDataSource DisplayDataSource
		{
			get
			{
				return Crawler as IDeltaCrawlerDisplayDataSource;
			}
		}

		RemoteRef<IDeltaCrawler> DeltaCrawlerRef { get; set; }
		protected override ICrawler Crawler
		{
			get
			{
				return DeltaCrawlerRef?.Target;
			}
		}

		public DeltaCrawler(IDeltaCrawler deltaCrawler)
		{
			DeltaCrawlerRef = RemoteRef.Wrap(deltaCrawler);
		}

		/// <summary>
		/// Moves the position of this DeltaCrawler in the same way as IDeltaCrawler.MoveToLatestPosition().
		/// </summary>
		public void MoveToLatestPosition()
		{
			DeltaCrawlerRef?.Target.MoveToLatestPosition();
			// Update crawler position
			CurrentPosition = new Position();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			DeltaCrawlerRef.Release();
			DeltaCrawlerRef = null;
		}
	}
}
