using System;

namespace CyviRel.Common.Types.Acl
{
	/// <summary>
	/// The vault user or user group of an access control entry.
	/// </summary>
	[Serializable]
	public class AccessControlEntrySubject
	{
		public AccessControlEntrySubjectType Type { get; set; }

		/// <summary>
		/// The ID of the user or the group, by the subject type.
		/// </summary>
		public AccessControlEntrySubjectData Data { get; set; } = new AccessControlEntrySubjectData();

		public static AccessControlEntrySubject User(int userId)
		{
			return new AccessControlEntrySubject { Type = AccessControlEntrySubjectType.User, Data = { User = unchecked((uint)userId) } };
		}

		public static AccessControlEntrySubject Group(int groupId)
		{
			return new AccessControlEntrySubject { Type = AccessControlEntrySubjectType.UserGroup, Data = { Group = unchecked((uint)groupId) } };
		}
	}

	[Serializable]
	public class AccessControlEntrySubjectData
	{
		public uint User { get; set; }

		public uint Group { get; set; }
	}
}
