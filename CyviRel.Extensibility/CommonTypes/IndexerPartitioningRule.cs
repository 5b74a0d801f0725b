using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// How an index is split into partitions.
	/// </summary>
	[Serializable]
	public class IndexerPartitioningRule
	{
		public IndexerPartitioningMode PartitioningMode { get; set; }

		public uint PartitionCount { get; set; } = 1;
	}
}
