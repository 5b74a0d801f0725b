/*
 * Creates a CloudAgentService that uses the given application as its cloud agent operations,
 * leaving every other helper at its default.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class CloudAgentServiceFactory
    {
        public virtual CloudAgentService Create(CloudAgentApplication cloudAgentApplication)
        {
            return new CloudAgentService(cloudAgentApplication);
        }
    }
}
