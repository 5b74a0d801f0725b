using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class FiledataIndexingOptions
	{
		public virtual bool Enabled { get; set; }

		public virtual FolderCrawlerOptions FolderCrawlerOptions { get; set; } = new FolderCrawlerOptions();

		public virtual bool NotifyServerAboutChangesDuringIndexing { get; set; }
	}
}
