using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// One partition of a partitioned index.
	/// </summary>
	[Serializable]
	[DataContract]
	public class IndexerPartition
	{
		[DataMember]
		public uint PartitionId { get; set; }

		[DataMember]
		public IndexerPartitioningRule PartitioningRule { get; set; } = new IndexerPartitioningRule();
	}
}
