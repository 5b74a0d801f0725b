/*
 * Creates a RemoteVaultConfigurationNode for one remote vault from the service ID, vault info and
 * operations object; CloudAgentService calls it once per remote vault.
 */
using CyviRel.ExternalConnectorHost.GroundLink.Configuration;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class RemoteVaultConfigurationNodeFactory
    {
        public virtual RemoteVaultConfigurationNode Create(string serviceId, CyviRel.GroundLink.RemoteVaultInfo vaultInfo, ICloudAgentOperations cloudAgentOps)
        {
            return new RemoteVaultConfigurationNode(serviceId, vaultInfo, cloudAgentOps);
        }
    }
}
