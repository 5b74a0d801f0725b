using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class HostCrawlerInstanceDisplayData
	{
		public CyviRel.Extensibility.ExternalRepositories.CrawlerInstanceId CrawlerInstanceId { get; set; }

		public CyviRel.Extensibility.Hosting.ExternalRepositories.CrawlingAlgorithm CurrentIterationAlgorithm { get; set; }

		public System.DateTime? Arg2 { get; set; }

		public System.DateTime? CrawlingCompletedUtc { get; set; }

		public CyviRel.Extensibility.Hosting.ExternalRepositories.FullCrawlerDisplayData CachedFullCrawlerDisplayData { get; set; }

		public CyviRel.Extensibility.Hosting.ExternalRepositories.DeltaCrawlerDisplayData CachedDeltaCrawlerDisplayData { get; set; }

		public CyviRel.Extensibility.Hosting.ExternalRepositories.CrawlerInstanceDisplayDataCalculationStatus CalculationStatus { get; set; }

		public System.DateTime? CrawlerDisplayDataLastCalculatedUtc { get; set; }

		public System.DateTime? CrawlerDisplayDataLastUpdatedUtc { get; set; }

		public string PossibleAdjustmentInProgress { get; set; }

		public HostCrawlerInstanceDisplayData(CyviRel.Extensibility.ExternalRepositories.CrawlerInstanceId crawlerInstanceId, CyviRel.Extensibility.Hosting.ExternalRepositories.CrawlingAlgorithm currentIterationAlgorithm, System.DateTime? arg2, System.DateTime? crawlingCompletedUtc, CyviRel.Extensibility.Hosting.ExternalRepositories.FullCrawlerDisplayData cachedFullCrawlerDisplayData, CyviRel.Extensibility.Hosting.ExternalRepositories.DeltaCrawlerDisplayData cachedDeltaCrawlerDisplayData, CyviRel.Extensibility.Hosting.ExternalRepositories.CrawlerInstanceDisplayDataCalculationStatus calculationStatus, System.DateTime? crawlerDisplayDataLastCalculatedUtc, System.DateTime? crawlerDisplayDataLastUpdatedUtc, string possibleAdjustmentInProgress)
		{
			CrawlerInstanceId = crawlerInstanceId;
			CurrentIterationAlgorithm = currentIterationAlgorithm;
			Arg2 = arg2;
			CrawlingCompletedUtc = crawlingCompletedUtc;
			CachedFullCrawlerDisplayData = cachedFullCrawlerDisplayData;
			CachedDeltaCrawlerDisplayData = cachedDeltaCrawlerDisplayData;
			CalculationStatus = calculationStatus;
			CrawlerDisplayDataLastCalculatedUtc = crawlerDisplayDataLastCalculatedUtc;
			CrawlerDisplayDataLastUpdatedUtc = crawlerDisplayDataLastUpdatedUtc;
			PossibleAdjustmentInProgress = possibleAdjustmentInProgress;
		}

	}
}
