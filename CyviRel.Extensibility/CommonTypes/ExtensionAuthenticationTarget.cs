using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A repository connection that asks users for credentials, as the server shows it.
	/// </summary>
	[Serializable]
	public class ExtensionAuthenticationTarget
	{
		public string ID { get; set; }

		public string DisplayName { get; set; }

		public string IconID { get; set; }

		public PluginInfoCollection PluginInfos { get; set; } = new PluginInfoCollection();

		public bool RequiresUserSpecificAuthentication { get; set; }
	}
}
