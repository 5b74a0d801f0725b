using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	public enum CrawlingAlgorithm
	{
		DeltaCrawling,
		FullScanInitialRound,
		FullScanReiterationRound,
		None,
		QuickChangeDetectionCheck,
	}
}
