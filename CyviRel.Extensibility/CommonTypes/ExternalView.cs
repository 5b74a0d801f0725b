using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A folder of an external repository as a view of the vault.
	/// </summary>
	[Serializable]
	public class ExternalView
	{
		public ExternalRepositoryID Id { get; set; }

		public ExternalRepositoryID ParentId { get; set; }

		public string DisplayName { get; set; }

		public string IconId { get; set; }

		public FolderCapabilityFlags FolderCapabilityFlags { get; set; } = new FolderCapabilityFlags();

		/// <summary>
		/// The object that the folder stands for, if any.
		/// </summary>
		public ObjectVersionExWithProperties ObjectData { get; set; }

		public string RepositoryConnectionId => this.Id?.RepositoryConnectionId;
	}
}
