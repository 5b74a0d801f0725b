/*
 * Builds the admin configuration manager for a vault, registration namespace and application GUID,
 * and can be overridden through a virtual method.
 */
using MFiles.VAF.Configuration.AdminConfigurations;
using System;

namespace CyviRel.ExternalConnectorHost.GroundLink.Configuration
{
	public class ImlAdminConfigurationManagerFactory
	{
		public virtual ImlAdminConfigurationManager Create(MFilesAPI.Vault vault,
			string registrationNamespace, Guid applicationGuid)
		{
			return new ImlAdminConfigurationManager(vault, registrationNamespace, applicationGuid);
		}
	}
}
