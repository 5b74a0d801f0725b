using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Common.ServerCapabilities
{
	[Serializable]
	public class RepositoryConnectorCapabilities
	{
		public virtual bool CrawlerDisplayData { get; }

		public virtual bool HostCanReportConnectionStatus { get; }
	}
}
