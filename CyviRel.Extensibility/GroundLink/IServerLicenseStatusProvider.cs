using System;

namespace CyviRel.Extensibility.GroundLink
{
	/// <summary>
	/// An operation context that carries the licence status of the server it comes from.
	/// </summary>
	public interface IServerLicenseStatusProvider
	{
		MFilesAPI.LicenseStatus GetServerLicenseStatus();
	}
}
