using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// One partition of a partitioned index.
	/// </summary>
	[Serializable]
	public class IndexerPartition
	{
		public uint PartitionId { get; set; }

		public IndexerPartitioningRule PartitioningRule { get; set; } = new IndexerPartitioningRule();
	}
}
