using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// What a connector allows for an object.
	/// </summary>
	[Serializable]
	public class ObjectCapabilities
	{
		public bool CanHaveHistory { get; set; }

		public bool CanHaveRelationships { get; set; }

		public bool EditableOldVersionDetails { get; set; }

		public bool CanBeDeleted { get; set; }

		public bool CanBeDestroyed { get; set; }

		public bool CanBeUndeleted { get; set; }

		public bool CanBeRenamed { get; set; }

		public bool EditableMetadata { get; set; }

		public bool EditableAssignments { get; set; }

		public bool EditableWorkflows { get; set; }

		public bool EditableFiles { get; set; }

		public bool EditableVersionComments { get; set; }

		public bool AddAndRemoveFiles { get; set; }

		public bool CanChangeFileType { get; set; }

		public bool SingleFileMultiFileConversion { get; set; }
	}
}
