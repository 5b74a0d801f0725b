using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A version of a file.
	/// </summary>
	[Serializable]
	public class FileVer
	{
		public FileID FileId { get; set; } = new FileID();

		public FileVerType FileVerType { get; set; }

		public int Version { get; set; }

		public string RepositoryFileVersionId { get; set; } = "";

		public long VersionSortKey { get; set; }

		/// <summary>
		/// The latest version of a file of an external repository.
		/// </summary>
		public static FileVer Unmanaged(string repositoryFileId)
		{
			return new FileVer { FileId = new FileID { RepositoryFileId = repositoryFileId }, FileVerType = FileVerType.LatestFileVersion, Version = -1 };
		}

		/// <summary>
		/// A given version of a file of an external repository.
		/// </summary>
		public static FileVer Unmanaged(string repositoryFileId, string repositoryFileVersionId, long versionSortKey)
		{
			return new FileVer
			{
				FileId = new FileID { RepositoryFileId = repositoryFileId },
				FileVerType = FileVerType.RepositoryFileVersionId,
				RepositoryFileVersionId = repositoryFileVersionId,
				VersionSortKey = versionSortKey
			};
		}
	}
}
