using System;

namespace CyviRel.Common.Types.Acl
{
	/// <summary>
	/// Whether the subject of an access control entry is a user or a user group.
	/// </summary>
	public enum AccessControlEntrySubjectType
	{
		User = 1,
		UserGroup = 2,

		ACE_SUBJECT_TYPE_USER = User,
		ACE_SUBJECT_TYPE_GROUP = UserGroup,
		SubjectTypeUser = User,
		SubjectTypeUserGroup = UserGroup,
	}
}
