using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum AuthenticationReason
	{
		BackgroundUserLongRunning,
		InteractiveUse,
		OpenBackgroundSession,
		PullPermissionSessionOpen,
		ReAuthenticateSingleUserSession,
		UnknownReason,
		ValidateUserSession,
	}
}
