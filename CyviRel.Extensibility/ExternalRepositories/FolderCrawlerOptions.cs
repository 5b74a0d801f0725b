using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class FolderCrawlerOptions
	{
		public virtual bool IndexObjectDataAssociatedWithFolders { get; }

		public virtual int NewObjectCheckPeriodInHours { get; }

		public virtual int RefreshPeriodInHours { get; }

	}
}
