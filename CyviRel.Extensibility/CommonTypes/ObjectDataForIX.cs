using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object for the combined index (IX).
	/// </summary>
	[Serializable]
	public class ObjectDataForIX
	{
		public ObjID PrimaryId { get; set; }

		public bool Destroyed { get; set; }

		public ObjectVersionExWithProperties ObjectData { get; set; }

		public FileIdCollection UpdatedFiles { get; set; }

		public ObjectIndexMetadata IndexMetadata { get; set; }

		public FolderCollection RepositoryPath { get; set; }
	}
}
