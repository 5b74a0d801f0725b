using System;

namespace CyviRel.Common.Types
{
	public enum IndexerPartitioningMode
	{
		None,
		VaultPartitionCount,
		Buckets,
	}
}
