using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// How an index is split into partitions.
	/// </summary>
	[Serializable]
	public class IndexerPartitioningRule
	{
		/// <summary>
		/// One partition only.
		/// </summary>
		public static IndexerPartitioningRule Single => new IndexerPartitioningRule { PartitionCount = 1 };

		public IndexerPartitioningMode PartitioningMode { get; set; }

		public uint PartitionCount { get; set; } = 1;
	}
}
