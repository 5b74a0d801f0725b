using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class MetadataIndexingOptions
	{
		public virtual bool Enabled { get; }

		public virtual FolderCrawlerOptions FolderCrawlerOptions { get; }

		public virtual bool NotifyServerAboutChangesDuringIndexing { get; }
	}
}
