using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// What the host tells an application about itself and its vault.
	/// </summary>
	public interface IApplicationContext
	{
		Guid Guid { get; }

		string Name { get; }

		ApplicationInfo ApplicationInfo { get; }

		/// <summary>
		/// The vault, with a session that lives as long as the application.
		/// </summary>
		MFilesAPI.Vault PermanentVault { get; }

		IServerAccess ServerAccess { get; }

		/// <summary>
		/// The folder of the application's files.
		/// </summary>
		string Path { get; }

		string TempPath { get; }

		string LicenseCode { get; }
	}
}
