using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How the search indexes of a repository are built: which indexes, with which engine and batch sizes.
	/// </summary>
	[Serializable]
	public class SearchIndexOptions
	{
		public virtual MetadataIndexingOptions MetadataIndexingOptions { get; set; } = new MetadataIndexingOptions();

		public virtual FiledataIndexingOptions FiledataIndexingOptions { get; set; } = new FiledataIndexingOptions();

		public virtual CombinedIndexingOptions CombinedIndexingOptions { get; set; } = new CombinedIndexingOptions();

		public virtual SearchEngineOptions SearchEngineOptions { get; set; } = new SearchEngineOptions();

		/// <summary>
		/// True if changes that the host sees in objects are indexed at once.
		/// </summary>
		public virtual bool ReactToChangesInObjects { get; set; }

		public virtual bool EnforceVersionVisibilityToUserInSearches { get; set; }

		public virtual bool IndexAccessControlLists { get; set; }

		public virtual int ErrorLimitInOneBatch { get; set; }

		public virtual ErrorReportingLevel ErrorReportingLevel { get; set; }

		public virtual uint IndexJobBatchSize { get; set; }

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
