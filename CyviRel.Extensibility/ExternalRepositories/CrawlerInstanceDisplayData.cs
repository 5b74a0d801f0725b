using System;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The progress of a crawler instance, for display.
	/// </summary>
	[Serializable]
	public abstract class CrawlerInstanceDisplayData
	{
		public CrawlerInstanceId CrawlerInstanceId { get; protected set; }

		public CrawlingAlgorithm CurrentIterationAlgorithm { get; protected set; }

		public DateTime? CrawlingStartedUtc { get; protected set; }

		public DateTime? CrawlingCompletedUtc { get; protected set; }

		public FullCrawlerDisplayData FullCrawlerDisplayData { get; protected set; }

		public DeltaCrawlerDisplayData DeltaCrawlerDisplayData { get; protected set; }

		public CrawlerInstanceDisplayDataCalculationStatus CalculationStatus { get; protected set; }

		public DateTime? DisplayDataLastCalculatedUtc { get; protected set; }

		public DateTime? DisplayDataLastUpdatedUtc { get; protected set; }

		/// <summary>
		/// A position adjustment that is asked for and not done yet, if any.
		/// </summary>
		public string PossibleAdjustmentInProgress { get; protected set; }
	}
}
