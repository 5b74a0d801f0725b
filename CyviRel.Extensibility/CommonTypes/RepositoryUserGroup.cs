using System;
using System.Collections.Generic;
using CyviRel.Common.Types.Acl;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A user group of a repository, with its members, for group replication.
	/// </summary>
	[Serializable]
	public class RepositoryUserGroup
	{
		public string RepositoryName { get; set; }

		public string RepositoryDisplayName { get; set; }

		public string RepositoryGroupId { get; set; }

		public string RepositoryGroupName { get; set; }

		public AccessControlEntrySubjectType RepositoryGroupType { get; set; }

		public List<RepositoryAclSubject> Members { get; set; } = new List<RepositoryAclSubject>();
	}
}
