using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How the search indexes of a repository are built: which indexes, with which engine and batch sizes.
	/// </summary>
	[Serializable]
	public class SearchIndexOptions
	{
		public virtual MetadataIndexingOptions MetadataIndexingOptions { get; }

		public virtual FiledataIndexingOptions FiledataIndexingOptions { get; }

		public virtual CombinedIndexingOptions CombinedIndexingOptions { get; }

		public virtual SearchEngineOptions SearchEngineOptions { get; }

		/// <summary>
		/// True if changes that the host sees in objects are indexed at once.
		/// </summary>
		public virtual bool ReactToChangesInObjects { get; }

		public virtual bool EnforceVersionVisibilityToUserInSearches { get; }

		public virtual bool IndexAccessControlLists { get; }

		public virtual int ErrorLimitInOneBatch { get; }

		public virtual ErrorReportingLevel ErrorReportingLevel { get; }

		public virtual uint IndexJobBatchSize { get; }

		public bool IsMetadataIndexingEnabled()
		{
			return this.MetadataIndexingOptions?.Enabled == true;
		}

		public bool IsFileDataIndexingEnabled()
		{
			return this.FiledataIndexingOptions?.Enabled == true;
		}

		public bool IsCombinedIndexingEnabled()
		{
			return this.CombinedIndexingOptions?.Enabled == true;
		}

		public bool HasEnabledIndex()
		{
			return this.IsMetadataIndexingEnabled() || this.IsFileDataIndexingEnabled() || this.IsCombinedIndexingEnabled();
		}
	}
}
