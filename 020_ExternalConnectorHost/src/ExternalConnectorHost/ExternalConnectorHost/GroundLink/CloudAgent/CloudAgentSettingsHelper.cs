/*
 * Configures the generic settings helper for CloudAgentSettings with fixed name strings and the
 * VaultAdmin level, and sets its ResourceManager to Strings.ResourceManager.
 */
#region namespaces

using MFiles.VAF.Configuration;

using Newtonsoft.Json;
using System.Resources;
using CyviRel.ExternalConnectorHost.GroundLink;

#endregion

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	public class CloudAgentSettingsHelper : SettingsHelper<CloudAgentSettings>
	{
		public CloudAgentSettingsHelper() 
			: base("M-Files.Settings", "CloudAgent", "Ground Link", SecurityAttribute.UserLevel.VaultAdmin)
        {
			this.ResourceManager = Strings.ResourceManager;
		}
    }
}
