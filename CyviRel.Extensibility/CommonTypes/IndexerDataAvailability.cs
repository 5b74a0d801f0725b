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
		ReadyForIndexing,
		ReadyForBatchRetry,
		ReadyForBatchSmallerThanThreshold,
		IndexingMayContinue,
		PauseUntilOperationIdle,
		AllDataIndexed,
		IndexerDone,
		IndexerAborted,
		Aborted,
	}
}
