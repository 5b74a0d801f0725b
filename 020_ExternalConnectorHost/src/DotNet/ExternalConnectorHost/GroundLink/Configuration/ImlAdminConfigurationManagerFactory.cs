using CyviRel.VAF.Configuration.AdminConfigurations;
using System;

namespace CyviRel.ExternalConnectorHost.GroundLink.Configuration
{
	public class ImlAdminConfigurationManagerFactory
	{
		public virtual ImlAdminConfigurationManager Create(CyviRelAPI.Vault vault,
			string registrationNamespace, Guid applicationGuid)
		{
			return new ImlAdminConfigurationManager(vault, registrationNamespace, applicationGuid);
		}
	}
}
