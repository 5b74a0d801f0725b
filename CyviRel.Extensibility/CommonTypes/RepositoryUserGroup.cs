using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class RepositoryUserGroup
	{
		public object Members { get; set; }

		public object RepositoryDisplayName { get; set; }

		public object RepositoryGroupId { get; set; }

		public object RepositoryGroupName { get; set; }

		public CyviRel.Common.Types.Acl.AccessControlEntrySubjectType RepositoryGroupType { get; set; }

		public string RepositoryName { get; set; }

	}
}
