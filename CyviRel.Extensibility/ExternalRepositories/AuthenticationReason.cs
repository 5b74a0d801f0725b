using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum AuthenticationReason
	{
		Default,
		UnknownReason,
		InteractiveUse,
		ValidateUserSession,
		ReAuthenticateSingleUserSession,
		OpenBackgroundSession,
		BackgroundUserLongRunning,
		PullPermissionSessionOpen,
		CurrentLoggedOnWindowsUser,
		AutomaticRecovery,
		ManuallyStartedRecoveryInUnknownContext,
	}
}
