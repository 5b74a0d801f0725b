using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum AuthenticationReason
	{
		AutomaticRecovery,
		CurrentLoggedOnWindowsUser,
		Default,
		ManuallyStartedRecoveryInUnknownContext,
		BackgroundUserLongRunning,
		InteractiveUse,
		OpenBackgroundSession,
		PullPermissionSessionOpen,
		ReAuthenticateSingleUserSession,
		UnknownReason,
		ValidateUserSession,
	}
}
