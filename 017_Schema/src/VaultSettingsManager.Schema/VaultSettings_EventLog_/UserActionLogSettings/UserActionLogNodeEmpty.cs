using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings
{
	/// <summary>
	/// Empty JSON Node definition for displaying empty UI in case of missing license for User Action Logging licence missing
	/// <para> Contains folowing sections:
	/// </para>
	/// </summary>
	public class UserActionLogNodeEmpty
	{
	}
}
