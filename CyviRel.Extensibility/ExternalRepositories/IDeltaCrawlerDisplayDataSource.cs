using System;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A full crawler that reports its progress for display.
	/// </summary>
	public interface IDeltaCrawlerDisplayDataSource
	{
		bool DeltaCrawlerDisplayDataCalculationSupported { get; }

		/// <summary>
		/// Brings the last calculated display data up to date with the crawler's position.
		/// </summary>
		DeltaCrawlerDisplayData GetUpdatedDeltaCrawlerDisplayData(DeltaCrawlerDisplayData calculatedDisplayData);

		/// <summary>
		/// Calculates the display data anew (may take long).
		/// </summary>
		DeltaCrawlerDisplayData CalculateDeltaCrawlerDisplayData();
	}
}
