using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum IndexerDataAvailability
	{
		Aborted,
		AllDataIndexed,
		Available,
		IndexerAborted,
		IndexerDone,
		IndexingMayContinue,
		IndexOnly,
		PauseUntilOperationIdle,
		ReadyForBatchRetry,
		ReadyForBatchSmallerThanThreshold,
		ReadyForIndexing,
		Unavailable,
		Unknown,
	}
}
