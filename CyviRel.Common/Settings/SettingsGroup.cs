namespace CyviRel.Common.Settings
{
	/// <summary>
	/// The groups of settings that a settings manager holds: the vault's configuration JSON and the settings that the vault generates for clients.
	/// </summary>
	public enum SettingsGroup
	{
		Configuration,
		VaultGeneratedGroup,
	}
}
