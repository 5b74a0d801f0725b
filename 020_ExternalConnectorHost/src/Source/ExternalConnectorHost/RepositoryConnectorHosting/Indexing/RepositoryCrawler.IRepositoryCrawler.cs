/*
 * Crawls an external repository for indexing. It reports data availability for an indexing
 * request, either through a local Try method or in full, and returns the next batch at a preferred
 * size. The crawl position can be saved as a string, restored with MoveToPosition, reset with
 * MoveToFirstPosition, or changed through a PositionAdjustment request. Crawler display data is
 * cached, calculated and updated under a cancellation token.
 */
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Threading;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	internal interface IRepositoryCrawler : IDisposable
	{
		bool TryGetDataAvailabilityLocallyForRequest( IndexingRequest request, out IndexerDataAvailability dataAvailability );
		IndexerDataAvailability GetDataAvailabilityForRequest( IndexingRequest request );
		RepositoryCrawlerResponse GetNextBatchForRequest( IndexingRequest request, int preferredBatchSize );
		bool MoveToPosition( string previousStateString );
		string MoveToFirstPosition();
		string GetCurrentPositionAsString();
		bool HasDeltaCrawler();
		CrawlerInstanceDisplayData GetCachedCrawlerInstanceDisplayDataTs(
			CrawlerInstanceId crawlerInstanceId,
			bool calculatingDisplayData
		);
		void UpdateCrawlerInstanceDisplayData( CancellationToken stopToken );
		void CalculateCrawlerDisplayData( CancellationToken stopToken );
		void RequestPositionAdjustment( PositionAdjustment positionAdjustment );
	}

	/// <summary>
	/// None is zero, so it is the default when no adjustment is requested.
	/// </summary>
	public enum PositionAdjustment
	{
		None = 0,
		Restart = 1,
		SkipForward = 2,
	}
}
