using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	public enum CrawlerInstanceDisplayDataCalculationStatus
	{
		None,
		Awaiting,
		Recalculating,
		UpToDate,
	}
}
