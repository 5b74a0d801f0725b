/*
 * Builds the complete search index configuration a connector sees by merging vault indexer options
 * with a repository configuration template. Values owned by the vault, such as the ACL flag, batch
 * size, engine and the active data-type options, are captured once in the constructor. Error
 * handling, change reaction and version visibility settings are read live from the template
 * through a remote reference on each access. Depending on the indexed data type, exactly one of
 * the metadata, file data or combined option objects carries real settings, while the other two
 * are empty placeholders.
 */
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedSearchIndexOptions
        : SearchIndexOptions
    {
        public SharedSearchIndexOptions
        (
            Common.Types.RepositoryIndexerOptions indexerOptions,
            SearchIndexOptions optionsTemplate
        )
        {
            // Both arguments must be non-null. indexerOptions is read here, and optionsTemplate is
            // dereferenced just below to get its engine options, unlike the optional templates in
            // the nested option classes.
            this.indexAccessControlLists = indexerOptions.IndexAccessControlLists;
            this.searchEngineOptions = new SharedSearchEngineOptions
            (
                indexerOptions.SearchEngineOptions,
                optionsTemplate.SearchEngineOptions
            );
            // The template is wrapped rather than stored directly so that the FromRepository
            // getters reach it through the cross-domain reference.
            this.optionsFromRepositoryConfiguration = RemoteRef.Wrap<SearchIndexOptions>
            (
                optionsTemplate
            );

            this.indexJobBatchSize = indexerOptions.IndexJobBatchSize;

            // The indexed data type decides which option object gets real settings. For Metadata,
            // the metadata options receive the vault options and template while file data and
            // combined get (null, null) placeholders, so SharedMetadataIndexingOptions.Enabled
            // would be true only for Metadata. Placing default first does not change matching. An
            // unlisted data type leaves all three fields null, so their getters return null.
            switch (indexerOptions.IndexInfo.IndexedDataType)
            {
            default:
                break;
            
            case Common.Types.IndexedDataType.Metadata:
                this.metadataIndexingOptions = new SharedMetadataIndexingOptions
                (
                    indexerOptions, optionsTemplate.MetadataIndexingOptions
                );
                this.filedataIndexingOptions = new SharedFileDataIndexingOptions (null, null);
                this.combinedIndexingOptions = new SharedCombinedIndexingOptions(null, null);
                break;
            
            case Common.Types.IndexedDataType.Filedata:
                this.metadataIndexingOptions = new SharedMetadataIndexingOptions (null, null);
                this.filedataIndexingOptions = new SharedFileDataIndexingOptions
                (
                    indexerOptions, optionsTemplate.FiledataIndexingOptions
                );
                this.combinedIndexingOptions = new SharedCombinedIndexingOptions(null, null);
                break;
            
            case Common.Types.IndexedDataType.Combined:
                this.metadataIndexingOptions = new SharedMetadataIndexingOptions (null, null);
                this.filedataIndexingOptions = new SharedFileDataIndexingOptions (null, null);
                this.combinedIndexingOptions = new SharedCombinedIndexingOptions
                (
                    indexerOptions, optionsTemplate.CombinedIndexingOptions
                );
                break;
            }
        }

        public override MetadataIndexingOptions MetadataIndexingOptions
        {
            get { return this.metadataIndexingOptions; }
        }

        public override FiledataIndexingOptions FiledataIndexingOptions
        {
            get { return this.filedataIndexingOptions; }
        }

        public override CombinedIndexingOptions CombinedIndexingOptions
        {
            get { return this.combinedIndexingOptions; }
        }

        public override SearchEngineOptions SearchEngineOptions
        {
            get { return this.searchEngineOptions; }
        }

        /// <summary>
        /// This and the other FromRepository-based getters read the template on every call rather
        /// than a value captured at construction.
        /// </summary>
        public override bool ReactToChangesInObjects
        {
            get { return FromRepository.ReactToChangesInObjects; }
        }

        public override bool EnforceVersionVisibilityToUserInSearches
        {
            get { return FromRepository.EnforceVersionVisibilityToUserInSearches; }
        }

        public override int ErrorLimitInOneBatch
        {
            get { return FromRepository.ErrorLimitInOneBatch; }
        }

        public override bool IndexAccessControlLists
        {
            get { return this.indexAccessControlLists; }
        }

        public override ErrorReportingLevel ErrorReportingLevel
        {
            get { return FromRepository.ErrorReportingLevel; }
        }

        public override uint IndexJobBatchSize
        {
            get { return this.indexJobBatchSize; }
        }

        /// <summary>
        /// Funnels every template read through the remote reference's Target, keeping the wrapping
        /// in one place.
        /// </summary>
        private SearchIndexOptions FromRepository
        {
            get { return this.optionsFromRepositoryConfiguration.Target; }
        }

        private RemoteRef<SearchIndexOptions> optionsFromRepositoryConfiguration;

        private MetadataIndexingOptions metadataIndexingOptions;
        private FiledataIndexingOptions filedataIndexingOptions;
        private CombinedIndexingOptions combinedIndexingOptions;
        private SearchEngineOptions searchEngineOptions;
        private bool indexAccessControlLists;
        public uint indexJobBatchSize;
    }
}
