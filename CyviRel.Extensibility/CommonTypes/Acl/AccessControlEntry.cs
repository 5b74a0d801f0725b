using System;

namespace CyviRel.Common.Types.Acl
{
	[Serializable]
	public class AccessControlEntry
	{
		public AccessControlEntry(AccessControlEntrySubject subject)
		{
			this.Subject = subject;
		}

		public AccessControlEntrySubject Subject { get; }

		public AccessControlEntryPermissions Permissions { get; set; }
	}
}
