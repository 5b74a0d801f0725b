using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a crawler instance: the connection, the index it feeds and the partition.
	/// </summary>
	[Serializable]
	public class CrawlerInstanceId
	{
		public string ConnectionId { get; set; }

		public CrawlerConsumerFunction ConsumerFunction { get; set; }

		/// <summary>
		/// The auxiliary indexer, for <see cref="CrawlerConsumerFunction.AuxiliaryMetadataIndex"/>.
		/// </summary>
		public string CustomIndexerId { get; set; }

		public uint PartitionNumber { get; set; }

		public uint PartitionCount { get; set; }
	}
}
