using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class CrawlerInstanceId
	{
		public object ConnectionId { get; set; }

		public CyviRel.Extensibility.ExternalRepositories.CrawlerConsumerFunction ConsumerFunction { get; set; }

		public string CustomIndexerId { get; set; }

		public object PartitionCount { get; set; }

		public object PartitionNumber { get; set; }

	}
}
