using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// An application whose configuration can be kept in another vault than the one it runs for.
	/// </summary>
	public interface IAlternateVaultConfigurable
	{
		bool IsAlternateVaultConfigurable { get; }

		void SetConfigurationVault(MFilesAPI.Vault configurationVault);
	}
}
