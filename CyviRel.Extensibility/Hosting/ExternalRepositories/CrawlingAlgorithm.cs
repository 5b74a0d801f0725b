using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	public enum CrawlingAlgorithm
	{
		None,
		FullScanInitialRound,
		FullScanReiterationRound,
		DeltaCrawling,
		QuickChangeDetectionCheck,
	}
}
