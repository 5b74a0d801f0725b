using System;
using CyviRel.Common.Types.Acl;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A user or group of a repository that appears in permissions, and the vault user or group it maps to.
	/// </summary>
	[Serializable]
	public class RepositoryAclSubject
	{
		/// <summary>
		/// The repository connection.
		/// </summary>
		public string RepositoryName { get; set; }

		public string RepositoryDisplayName { get; set; }

		public string RepositorySubjectId { get; set; }

		public string RepositorySubjectName { get; set; }

		public AccessControlEntrySubjectType RepositorySubjectType { get; set; }

		/// <summary>
		/// The vault user or group, once mapped.
		/// </summary>
		public int InternalSubjectId { get; set; }

		public AccessControlEntrySubjectType InternalSubjectType { get; set; }
	}
}
