/*
 * Builds file data indexing options. Enabled depends only on whether vault settings were given,
 * and the notification and folder crawler settings are read from the wrapped template on every
 * access.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Provides a cross-domain proxy class for <see cref="FiledataIndexingOptions"/> objects.
	/// </summary>
	public class SharedFileDataIndexingOptions
		: FiledataIndexingOptions
	{
		private RepositoryIndexerOptions fromVault;
		private RemoteRef<FiledataIndexingOptions> fromRepository;

		public SharedFileDataIndexingOptions(RepositoryIndexerOptions fromVault, FiledataIndexingOptions optionsTemplate)
		{
			this.fromVault = fromVault;
			// With a null template, fromRepository stays null, so the properties that read its
			// Target then cannot be used.
			if (optionsTemplate != null)
				this.fromRepository = optionsTemplate.Wrap();
		}

		public override bool NotifyServerAboutChangesDuringIndexing => this.fromRepository.Target.NotifyServerAboutChangesDuringIndexing;

		public override bool Enabled => this.fromVault != null;

		public override FolderCrawlerOptions FolderCrawlerOptions => this.fromRepository.Target.FolderCrawlerOptions;
	}
}
