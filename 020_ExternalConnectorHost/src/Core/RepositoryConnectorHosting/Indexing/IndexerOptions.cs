using System;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{

	/// <summary>
	/// Details how an indexer should work.
	/// </summary>
	public struct IndexerOptions
	{
		/// <summary>
		/// Creates the options for a search index indexer.
		/// </summary>
		/// <param name="searchIndexOptions">The search index options to use.</param>
		/// <param name="mappedDeclaration">Mapped declaration of the repository.</param>
		/// <param name="loggingOptions">Logging options.</param>
		/// <returns>The created instance.</returns>
		public static IndexerOptions CreateForSearchIndexer(RemoteRef<SearchIndexOptions> searchIndexOptions, MappedRepositoryConnectorDeclaration mappedDeclaration, RemoteRef<LoggingOptions> loggingOptions)
		{
			if (searchIndexOptions == null)
				throw new ArgumentNullException("searchIndexOptions");

			return new IndexerOptions
			{
				SearchIndexOptions = searchIndexOptions,
				MappedDeclaration = mappedDeclaration,
				LoggingOptions = loggingOptions
			};
		}
		/// <summary>
		/// Creates the options for a search index indexer.
		/// </summary>
		/// <param name="repositoryIndexOptions">The search index options from the vault.</param>
		/// <param name="mappedDeclaration">Mapped declaration of the repository.</param>
		/// <param name="loggingOptions">Logging options.</param>
		/// <param name="optionsTemplate">A template to take the options from when the repository returns them.</param>
		/// <returns>The created instance.</returns>
		public static IndexerOptions CreateForSearchIndexer(RepositoryIndexerOptions repositoryIndexOptions, MappedRepositoryConnectorDeclaration mappedDeclaration, RemoteRef<LoggingOptions> loggingOptions, SearchIndexOptions optionsTemplate)
		{
			if (repositoryIndexOptions == null)
				throw new ArgumentNullException("repositoryIndexOptions");

			// Applies the overrides from the repository
			SearchIndexOptions sharedSearchIndexOptions = new SharedSearchIndexOptions(repositoryIndexOptions, optionsTemplate);

			return new IndexerOptions
			{
				SearchIndexOptions = RemoteRef.Wrap(sharedSearchIndexOptions),
				MappedDeclaration = mappedDeclaration,
				LoggingOptions = loggingOptions
			};
		}

		/// <summary>
		/// Creates the options for an auxiliary indexer.
		/// </summary>
		/// <param name="mappedDeclaration">Mapped declaration of the repository.</param>
		/// <param name="loggingOptions">Logging options.</param>
		/// <returns>An instance of the options.</returns>
		public static IndexerOptions CreateForAuxiliaryIndexer(MappedRepositoryConnectorDeclaration mappedDeclaration, RemoteRef<LoggingOptions> loggingOptions)
		{
			return new IndexerOptions
			{
				SearchIndexOptions = null,
				MappedDeclaration = mappedDeclaration,
				LoggingOptions = loggingOptions
			};
		}

		/// <summary>
		/// Checks if the options HasSearchIndexOptions.
		/// </summary>
		public bool HasSearchIndexOptions => this.SearchIndexOptions != null && this.SearchIndexOptions.Target != null;

		private RemoteRef<SearchIndexOptions> SearchIndexOptions { get; set; }

		///<inheritdoc cref="CyviRel.Extensibility.ExternalRepositories.LoggingOptions"/>
		public RemoteRef<LoggingOptions> LoggingOptions { get; set; }

		///<inheritdoc cref="CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.MappedRepositoryConnectorDeclaration"/>
		public MappedRepositoryConnectorDeclaration MappedDeclaration { get; set; }

		/// <summary>
		/// Gets the maximum number of indexing errors that can happen during indexing.
		/// </summary>
		public int ErrorLimitInOneBatch => this.HasSearchIndexOptions ? this.GetSearchIndexOptions().ErrorLimitInOneBatch : -1;

		///<inheritdoc cref="CyviRel.Extensibility.ExternalRepositories.SearchIndexOptions.ReactToChangesInObjects"/>
		public bool ReactToChangesInObjects => !this.HasSearchIndexOptions || this.GetSearchIndexOptions().ReactToChangesInObjects;

		/// <summary>
		/// Does this indexer allow queries return during indexing
		/// </summary>
		/// <param name="indexedDataType">The indexer type.</param>
		/// <returns>True if the <see cref="SearchIndexOptions.CombinedIndexingOptions"/>, <see cref="SearchIndexOptions.MetadataIndexingOptions"/> or
		/// <see cref="SearchIndexOptions.FiledataIndexingOptions"/> have <see cref="SearchIndexOptions.AllowQueryDuringIndexing"/> set to true.</returns>
		public bool ShouldNotifyServerAboutChangesDuringIndexing(IndexedDataType indexedDataType)
		{
			if (!this.HasSearchIndexOptions)
				return false;

			switch (indexedDataType)
			{
				case IndexedDataType.MetadataOnly:
					return this.GetSearchIndexOptions().MetadataIndexingOptions.NotifyServerAboutChangesDuringIndexing;
				case IndexedDataType.FileDataOnly:
					return this.GetSearchIndexOptions().FiledataIndexingOptions.NotifyServerAboutChangesDuringIndexing;
				case IndexedDataType.Combined:
					return this.GetSearchIndexOptions().CombinedIndexingOptions.NotifyServerAboutChangesDuringIndexing;
				default:
					throw new ArgumentException("Unexpected indexer data type.");
			}
		}

		/// <summary>
		/// Should an error with a certain level be reported.
		/// </summary>
		/// <param name="errorReportingLevel">Error reporting level of the error.</param>
		/// <returns>True if the error should be reported.</returns>
		public bool ShouldReportError(ErrorReportingLevel errorReportingLevel)
		{
			return errorReportingLevel >= this.GetErrorReportingLevel();
		}

		/// <summary>
		/// Gets the error reporting level.
		/// </summary>
		/// <returns>The error reporting level.</returns>
		public ErrorReportingLevel GetErrorReportingLevel()
		{
			return this.HasSearchIndexOptions ? this.GetSearchIndexOptions().ErrorReportingLevel : ErrorReportingLevel.Disabled;
		}

		/// <summary>
		/// Returns the search indexing options if this was created with <see cref="CreateForSearchIndexer"/>.
		/// </summary>
		/// <returns>The search index options.</returns>
		public SearchIndexOptions GetSearchIndexOptions()
		{
			if (!this.HasSearchIndexOptions)
				throw new System.InvalidOperationException();
			return this.SearchIndexOptions.Target;
		}
		/// <summary>
		/// Returns the search indexing options if this was created with <see cref="CreateForSearchIndexer"/>.
		/// </summary>
		/// <param name="indexInfo">Index info for the indexer.</param>
		/// <param name="repositoryOptions">The repository options.</param>
		/// <returns>True if the options were returned.</returns>
		public bool TryGetRepositoryIndexerOptions(IndexInfo indexInfo, out RepositoryIndexerOptions repositoryOptions)
		{
			if (this.HasSearchIndexOptions)
			{
				var searchIndexOptions = this.GetSearchIndexOptions();
				repositoryOptions = new RepositoryIndexerOptions
				{
					IndexInfo = indexInfo,
					IndexAccessControlLists = searchIndexOptions.IndexAccessControlLists,
					PartitioningRule = searchIndexOptions.GetPartitioningRule(),
					SearchEngineOptions = searchIndexOptions.SearchEngineOptions.ToSearchEngineOptions(indexInfo.ExternalRepository),
					RelevantObjectTypes = new IntegerCollection(this.MappedDeclaration.ObjectTypeNameMap.Select(ot => ot.Value.ObjectTypeId).ToList()),
					IndexJobBatchSize = searchIndexOptions.IndexJobBatchSize
				};
				return true;
			}
			else
			{
				repositoryOptions = null; return false;
			}
		}
	}
}
