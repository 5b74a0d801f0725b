using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types.Acl
{
	public enum AccessControlEntryPermissions
	{
		AccessControlEntryPermissionsDestroy,
		AccessControlEntryPermissionsEditAccessControlList,
		AccessControlEntryPermissionsEditMetadata,
		AccessControlEntryPermissionsView,
	}
}
