using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum ExtensionAuthenticationSpecialUserType
	{
		AllAuthenticatedUsersExceptExtensionUser,
		AutomaticRecovery,
		Background,
		CurrentLoggedOnWindowsUser,
		Guest,
		IsSpecialUser,
		LoggedInUser,
		ManuallyStartedRecoveryInUnknownContext,
		NamedUser,
		Normal,
		Permissions,
		SpecialUserTypeNone,
		SpecialUserTypeShared,
		User,
		CommonUser,
		Indexer,
		IndexerUser,
		None,
		PermissionsUser,
		PullPermission,
		SingleUser,
	}
}
