using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	/// <summary>
	/// Which objects an object indexer gets, and how often.
	/// </summary>
	[Serializable]
	public class ObjectIndexerConfiguration
	{
		public bool IndexDocumentVault { get; set; }

		public List<FolderInExternalRepository> ExternalRepositoryFolders { get; set; } = new List<FolderInExternalRepository>();

		public List<FolderInExternalRepository> ExternalRepositoryFoldersToExclude { get; set; } = new List<FolderInExternalRepository>();

		public List<int> ObjectTypeFilter { get; set; } = new List<int>();

		public bool IndexObjectsWithNoFiles { get; set; }

		public bool IndexUnmanagedObjects { get; set; }

		public bool IndexManagedObjects { get; set; }

		public bool ReindexAfterObjectDestroyed { get; set; }

		public bool IndexAllVersions { get; set; }

		public List<string> RequiredFileExtensions { get; set; } = new List<string>();

		public List<string> IgnoredFileExtensions { get; set; } = new List<string>();

		public int QuickReindexIntervalInHours { get; set; }

		public int FullReindexIntervalInHours { get; set; }

		public int MaxObjectsInBatch { get; set; }

		public bool RequireDatabaseTransaction { get; set; }
	}
}
