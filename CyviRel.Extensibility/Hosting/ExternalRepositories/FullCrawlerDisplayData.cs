using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class FullCrawlerDisplayData
	{
		public double Progress { get; set; }
	}
}
