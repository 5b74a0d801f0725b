/*
 * Builds combined indexing options from vault settings and a connector-supplied template. Enabled
 * and the parallel indexing options come from the vault settings. The notification and folder
 * crawler settings are read through a remote reference to the template on every access.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Provides a cross-domain proxy class for <see cref="CombinedIndexingOptions"/> objects.
	/// </summary>
	public class SharedCombinedIndexingOptions
		: CombinedIndexingOptions
	{
		private RepositoryIndexerOptions fromVault;
		private RemoteRef<CombinedIndexingOptions> fromRepository;
		private SharedParallelIndexingOptions parallelIndexing;

		public SharedCombinedIndexingOptions(RepositoryIndexerOptions fromVault, CombinedIndexingOptions optionsTemplate)
		{
			this.fromVault = fromVault;
			// With a null template, fromRepository stays null, and the two properties that read
			// its Target then cannot be used.
			if (optionsTemplate != null)
				this.fromRepository = optionsTemplate.Wrap();

			// Without vault settings, parallelIndexing stays null and Enabled is false.
			if (fromVault != null)
				this.parallelIndexing = new SharedParallelIndexingOptions(fromVault.PartitioningRule);
		}

		public override bool NotifyServerAboutChangesDuringIndexing => this.fromRepository.Target.NotifyServerAboutChangesDuringIndexing;

		public override ParallelIndexingOptions ParallelIndexing => this.parallelIndexing;

		public override bool Enabled => this.fromVault != null;

		public override FolderCrawlerOptions FolderCrawlerOptions => this.fromRepository.Target.FolderCrawlerOptions;
	}
}
