/*
 * Default settings helper for the ground agent: it binds the "M-Files.Settings" namespace and
 * "GroundAgent" key, requires ConfigurationAdmin, and takes labels from Strings.
 */
using MFiles.VAF.Configuration;
using static MFiles.VAF.Configuration.SecurityAttribute;


namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
	public class GroundAgentSettingsHelper
		: SettingsHelper<GroundAgentSettings>
	{
		public GroundAgentSettingsHelper()
			: base( "M-Files.Settings", "GroundAgent", "Ground Link Proxy", UserLevel.ConfigurationAdmin )
		{
			this.ResourceManager = Strings.ResourceManager;
		}
	}
}
