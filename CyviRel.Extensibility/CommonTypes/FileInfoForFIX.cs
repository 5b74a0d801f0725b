using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A file version for the file data index (FIX).
	/// </summary>
	[Serializable]
	public class FileInfoForFIX
	{
		public ObjFileVer ObjFileVersion { get; set; }

		public bool Destroyed { get; set; }

		public string OldestExtension { get; set; }

		public float RelativeRelevanceScore { get; set; }

		public long LogicalSize { get; set; }

		/// <summary>
		/// All the files of the object version.
		/// </summary>
		public FileIdCollection AllFiles { get; set; }

		public LogicalTimestamp LogicalVersion { get; set; }

		public ObjectVersionExWithProperties ObjectData { get; set; }

		public DateTime LastModifiedForIndexing { get; set; }

		public FolderCollection RepositoryPath { get; set; }
	}
}
