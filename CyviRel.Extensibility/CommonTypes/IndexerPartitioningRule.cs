using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// How an index is split into partitions.
	/// </summary>
	[Serializable]
	[DataContract]
	public class IndexerPartitioningRule
	{
		/// <summary>
		/// One partition only.
		/// </summary>
		public static IndexerPartitioningRule Single => new IndexerPartitioningRule { PartitionCount = 1 };

		[DataMember]
		public IndexerPartitioningMode PartitioningMode { get; set; }

		[DataMember]
		public uint PartitionCount { get; set; } = 1;
	}
}
