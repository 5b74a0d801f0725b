using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class CombinedIndexingOptions
	{
		public virtual bool Enabled { get; set; }

		public virtual FolderCrawlerOptions FolderCrawlerOptions { get; set; } = new FolderCrawlerOptions();

		public virtual bool NotifyServerAboutChangesDuringIndexing { get; set; }

		public virtual ParallelIndexingOptions ParallelIndexing { get; set; } = new ParallelIndexingOptions();
	}
}
