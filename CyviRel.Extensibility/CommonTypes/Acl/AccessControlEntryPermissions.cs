using System;

namespace CyviRel.Common.Types.Acl
{
	/// <summary>
	/// The rights of an access control entry. Each right is an allow bit, followed by its deny bit.
	/// </summary>
	[Flags]
	public enum AccessControlEntryPermissions
	{
		None = 0,
		AccessControlEntryPermissionsView = 0x1,
		AccessControlEntryPermissionsEditMetadata = 0x4,
		AccessControlEntryPermissionsDestroy = 0x10,
		AccessControlEntryPermissionsEditAccessControlList = 0x40,
	}
}
