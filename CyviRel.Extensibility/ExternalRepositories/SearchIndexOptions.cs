using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class SearchIndexOptions
	{
		public bool HasEnabledIndex()
		{
			throw new NotImplementedException();
		}

		public virtual CombinedIndexingOptions CombinedIndexingOptions { get; }

		public virtual bool EnforceVersionVisibilityToUserInSearches { get; }

		public virtual int ErrorLimitInOneBatch { get; }

		public virtual ErrorReportingLevel ErrorReportingLevel { get; }

		public virtual FiledataIndexingOptions FiledataIndexingOptions { get; }

		public virtual bool IndexAccessControlLists { get; }

		public virtual uint IndexJobBatchSize { get; }

		public virtual MetadataIndexingOptions MetadataIndexingOptions { get; }

		public virtual bool ReactToChangesInObjects { get; }

		public virtual SearchEngineOptions SearchEngineOptions { get; }

		public bool IsCombinedIndexingEnabled()
		{
			throw new NotImplementedException();
		}

		public bool IsFileDataIndexingEnabled()
		{
			throw new NotImplementedException();
		}

		public bool IsMetadataIndexingEnabled()
		{
			throw new NotImplementedException();
		}

	}
}
