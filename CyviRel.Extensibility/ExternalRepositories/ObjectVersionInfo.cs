using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The basic information of an object version in the repository.
	/// </summary>
	[Serializable]
	public class ObjectVersionInfo
	{
		public ObjectVersionIdentity Identity { get; set; }

		/// <summary>
		/// The object type in the repository.
		/// </summary>
		public string Type { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// The ID that users see.
		/// </summary>
		public string DisplayId { get; set; }

		public string IconId { get; set; }

		public FolderIdentity ParentFolderId { get; set; }

		public bool IsFolder { get; set; }

		public bool IsDeleted { get; set; }

		public bool HasRelationships { get; set; }

		public DateTime? CreatedAt { get; set; }

		public DateTime? ModifiedAt { get; set; }

		public DateTime? DeletedAt { get; set; }

		public FileContainerType FileContainerType { get; set; }

		public IEnumerable<ObjectFileInfo> Files { get; set; } = new List<ObjectFileInfo>();

		public ObjectCapabilities ObjectCapabilities { get; set; } = new ObjectCapabilities();

		public bool IsValid()
		{
			return this.Identity != null && this.Identity.IsValid() && !string.IsNullOrEmpty(this.Type);
		}
	}
}
