/*
 * Configuration domain nodes tied to a service id; the second interface is internal by default and
 * also carries an instance id.
 */
using MFiles.VAF.Configuration.AdminConfigurations;

namespace CyviRel.ExternalConnectorHost.GroundLink.Configuration
{
	public interface IServiceConfigurationDomainNode : IConfigurationDomainNode
	{
		string ServiceId { get; }
	}

	interface IServiceInstanceConfigurationDomainNode : IConfigurationDomainNode
	{
		string ServiceId { get; }
		string InstanceId { get; }
	}
}
