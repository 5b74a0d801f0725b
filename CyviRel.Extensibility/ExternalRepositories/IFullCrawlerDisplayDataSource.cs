using System;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A full crawler that reports its progress for display.
	/// </summary>
	public interface IFullCrawlerDisplayDataSource
	{
		bool FullCrawlerDisplayDataCalculationSupported { get; }

		/// <summary>
		/// Brings the last calculated display data up to date with the crawler's position.
		/// </summary>
		FullCrawlerDisplayData GetUpdatedFullCrawlerDisplayData(FullCrawlerDisplayData calculatedDisplayData);

		/// <summary>
		/// Calculates the display data anew (may take long).
		/// </summary>
		FullCrawlerDisplayData CalculateFullCrawlerDisplayData();
	}
}
