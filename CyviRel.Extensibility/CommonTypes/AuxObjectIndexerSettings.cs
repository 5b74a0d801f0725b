using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The configuration of an auxiliary (object) indexer, as the server uses it.
	/// </summary>
	[Serializable]
	public class AuxObjectIndexerSettings
	{
		public string IndexerId { get; set; }

		public bool IndexDocumentVault { get; set; }

		public bool IndexFolderObjects { get; set; }

		public FolderCollection ExternalRepositoryPaths { get; set; }

		public FolderCollection ExternalRepositoryPathsToExclude { get; set; }

		public IntegerCollection ObjectTypeFilter { get; set; }

		public bool IndexObjectsWithNoFiles { get; set; }

		public bool IndexUnmanagedObjects { get; set; }

		public bool IndexManagedObjects { get; set; }

		[Obsolete("Objects are always reindexed after they change.")]
		public bool ReindexAfterObjectsChanged { get; set; }

		public bool ReindexAfterObjectDestroyed { get; set; }

		[Obsolete("Checked-out objects are not indexed.")]
		public bool IndexCheckedOutObjects { get; set; }

		public bool IndexAllVersions { get; set; }

		[Obsolete("The whole object is reindexed.")]
		public bool ReindexFileChangesOnly { get; set; }

		public WrappedStringCollection RequiredFileExtensions { get; set; }

		public WrappedStringCollection IgnoredFileExtensions { get; set; }

		public int QuickReindexIntervalInHours { get; set; }

		public int FullReindexIntervalInHours { get; set; }

		public int MaxObjectsInBatch { get; set; }

		public bool RequireDbTransaction { get; set; }
	}
}
