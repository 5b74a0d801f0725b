using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum ExtensionAuthenticationSpecialUserType
	{
		CommonUser,
		Indexer,
		IndexerUser,
		None,
		PermissionsUser,
		PullPermission,
		SingleUser,
	}
}
