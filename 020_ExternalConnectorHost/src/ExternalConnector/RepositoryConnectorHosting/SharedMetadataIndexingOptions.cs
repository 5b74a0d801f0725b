/*
 * Presents metadata indexing options to a connector by combining vault-side indexer options with a
 * repository-supplied template held through a cross-domain remote reference. Whether indexing is
 * enabled comes from the vault side, while the notification and folder crawler settings are read
 * through to the template on each access.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedMetadataIndexingOptions
        : MetadataIndexingOptions
    {
        public SharedMetadataIndexingOptions
        (
            Common.Types.RepositoryIndexerOptions fromVault,
            MetadataIndexingOptions optionsTemplate
        )
        {
            this.fromVault = fromVault;
            // With no template the remote reference stays null, so the template-backed getters
            // below can only be read on instances built with one. The (null, null) placeholders
            // that SharedSearchIndexOptions creates for other data types are meant to be queried
            // for Enabled only.
            if (null != optionsTemplate)
                this.fromRepository = RemoteRef.Wrap<MetadataIndexingOptions>
                (
                    optionsTemplate
                );
        }

        public override bool NotifyServerAboutChangesDuringIndexing
        {
            get { return fromRepository.Target.NotifyServerAboutChangesDuringIndexing; }
        }

        public override bool Enabled
        {
            // Depends solely on whether vault options were passed. The template plays no part, so
            // a placeholder built with null reports false.
            get { return null != fromVault; }
        }

        public override FolderCrawlerOptions FolderCrawlerOptions
        {
            get { return fromRepository.Target.FolderCrawlerOptions; }
        }

        private Common.Types.RepositoryIndexerOptions fromVault;
        private RemoteRef<MetadataIndexingOptions> fromRepository;
    }
}
