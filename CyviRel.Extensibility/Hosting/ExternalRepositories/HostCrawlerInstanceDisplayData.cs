using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class HostCrawlerInstanceDisplayData : CrawlerInstanceDisplayData
	{
		public HostCrawlerInstanceDisplayData(CrawlerInstanceId crawlerInstanceId, CrawlingAlgorithm currentIterationAlgorithm,
			DateTime? crawlingStartedUtc, DateTime? crawlingCompletedUtc,
			FullCrawlerDisplayData fullCrawlerDisplayData, DeltaCrawlerDisplayData deltaCrawlerDisplayData,
			CrawlerInstanceDisplayDataCalculationStatus calculationStatus,
			DateTime? displayDataLastCalculatedUtc, DateTime? displayDataLastUpdatedUtc, string possibleAdjustmentInProgress)
		{
			this.CrawlerInstanceId = crawlerInstanceId;
			this.CurrentIterationAlgorithm = currentIterationAlgorithm;
			this.CrawlingStartedUtc = crawlingStartedUtc;
			this.CrawlingCompletedUtc = crawlingCompletedUtc;
			this.FullCrawlerDisplayData = fullCrawlerDisplayData;
			this.DeltaCrawlerDisplayData = deltaCrawlerDisplayData;
			this.CalculationStatus = calculationStatus;
			this.DisplayDataLastCalculatedUtc = displayDataLastCalculatedUtc;
			this.DisplayDataLastUpdatedUtc = displayDataLastUpdatedUtc;
			this.PossibleAdjustmentInProgress = possibleAdjustmentInProgress;
		}
	}
}
