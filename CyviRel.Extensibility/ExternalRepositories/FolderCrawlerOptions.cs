using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How the host's folder crawler walks the repository.
	/// </summary>
	[Serializable]
	public class FolderCrawlerOptions
	{
		public virtual int RefreshPeriodInHours { get; set; } = 24;

		public virtual int NewObjectCheckPeriodInHours { get; set; } = 1;

		public virtual bool IndexObjectDataAssociatedWithFolders { get; set; }

		/// <summary>
		/// Folders that the crawler skips.
		/// </summary>
		public virtual IEnumerable<FolderIdentity> FolderBlacklist { get; set; } = new List<FolderIdentity>();
	}
}
