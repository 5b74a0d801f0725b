using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The kind of an error that a connector reports.
	/// </summary>
	public enum ErrorType
	{
		GeneralError,
		Generic,
		System,
		NotSupported,
		InvalidParameters,
		NotFound,
		ObjectNotFound,
		ObjectRemoved,
		HasBeenVersioned,
		Invisible,
		FilteredOut,
		AccessDenied,
		Forbidden,
		NoPermissionToAccessEntity,
		NoPermissionsToReadEntity,
		AuthenticationFailed,
		InvalidCredentials,
		LockInvalid,
		LockOverridden,
		Cancelled,
		ExtensionRequiresRestart,
	}
}
