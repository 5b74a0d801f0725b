using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum IndexerDataAvailability
	{
		Unknown,
		Unavailable,
		Available,
		IndexOnly,

		/// <summary>The indexer's name for <see cref="Available"/>: data is there to index now.</summary>
		ReadyForIndexing = Available,
		ReadyForBatchRetry = IndexOnly + 1,
		ReadyForBatchSmallerThanThreshold,
		IndexingMayContinue,
		PauseUntilOperationIdle,
		AllDataIndexed,
		IndexerDone,
		IndexerAborted,
		Aborted,
	}
}
