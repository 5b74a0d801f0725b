/*
 * Holds the folders and objects listed for one folder and lets callers drop entries by identity,
 * replacing each list with a filtered copy.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	internal class FolderContents
	{
		public List<CrawlerFolder> Folders { get; private set; }

		public List<CrawlerObject> Objects { get; private set; }

		public FolderContents(
			List<CrawlerFolder> folders, 
			List<CrawlerObject> objects)
		{
			this.Folders = folders;
			this.Objects = objects;
		}

		public void RemoveFolders(IEnumerable<FolderIdentity> removedFolders)
		{
			// Temporary placeholders are enough here because CrawlerFolder equality checks only
			// Identity. Except also removes duplicate folders from the result.
			this.Folders = this.Folders.Except(removedFolders.Select(rf => 
				CrawlerFolder.Temporary(rf, null))
			).ToList();
		}

		public void RemoveObjects(IEnumerable<ObjectVersionIdentity> removedObjectVersions)
		{
			HashSet<ObjectVersionIdentity> removedIdentities = new HashSet<ObjectVersionIdentity>(removedObjectVersions);
			this.Objects = this.Objects.Where(o => 
				false == removedIdentities.Contains(o.Identity)
			).ToList();
		}
	}
}
