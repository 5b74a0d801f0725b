namespace CyviRel.VaultSettingsManager.Schema
{
	// The names of the JSON targets (JsonTarget.Name) as the [JsonMapping] attributes spell them.

	public static class Conf
	{
		public const string ServerJson = "ServerJson";
	}

	public static class ConfigurationMode
	{
		public const string ServerJson = "ServerJson";
		public const string ClientJson = "ClientJson";
	}

	public static class MFilesServerConfigurationFileNode
	{
		public const string ServerJson = "ServerJson";
	}

	public static class MFilesVaultConfigurationFileNode
	{
		public const string RegistryJson = "RegistryJson";
	}
}

namespace CyviRel.VaultSettingsManager.Schema.Contexts
{
	public static class ConfigurationSectionContext
	{
		public const string ServerJson = "ServerJson";
	}
}
