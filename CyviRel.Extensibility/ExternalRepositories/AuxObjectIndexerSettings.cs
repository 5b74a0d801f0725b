using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class AuxObjectIndexerSettings
	{
		public object ExternalRepositoryPaths { get; set; }

		public object ExternalRepositoryPathsToExclude { get; set; }

		public int FullReindexIntervalInHours { get; set; }

		public object IgnoredFileExtensions { get; set; }

		public object IndexAllVersions { get; set; }

		public object IndexCheckedOutObjects { get; set; }

		public object IndexDocumentVault { get; set; }

		public string IndexerId { get; set; }

		public bool IndexFolderObjects { get; set; }

		public object IndexManagedObjects { get; set; }

		public object IndexObjectsWithNoFiles { get; set; }

		public object IndexUnmanagedObjects { get; set; }

		public object MaxObjectsInBatch { get; set; }

		public object ObjectTypeFilter { get; set; }

		public int QuickReindexIntervalInHours { get; set; }

		public object ReindexAfterObjectDestroyed { get; set; }

		public object ReindexAfterObjectsChanged { get; set; }

		public object ReindexFileChangesOnly { get; set; }

		public object RequireDbTransaction { get; set; }

		public object RequiredFileExtensions { get; set; }

	}
}
