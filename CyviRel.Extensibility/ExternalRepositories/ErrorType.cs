using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ErrorType
	{
		IsLikelyExternallyTransient,
		IsSessionTransient,
		HasBeenVersioned,
		AccessDenied,
		AuthenticationFailed,
		Cancelled,
		ExtensionRequiresRestart,
		FilteredOut,
		Forbidden,
		GeneralError,
		Generic,
		InvalidCredentials,
		InvalidParameters,
		Invisible,
		LockInvalid,
		LockOverridden,
		NoPermissionsToReadEntity,
		NoPermissionToAccessEntity,
		NotFound,
		NotSupported,
		ObjectNotFound,
		ObjectRemoved,
		System,
	}
}
