/*
 * Creates a GroundLinkRepositoryService from remote service info, always passing null as the
 * second constructor argument.
 */
using CyviRel.ExternalConnectorHost.GroundLink;
using CyviRel.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class GroundLinkRepositoryServiceFactory
    {
        public virtual GroundLinkRepositoryService Create(CyviRel.GroundLink.RemoteServiceInfo serviceInfo)
        {
            return new GroundLinkRepositoryService(serviceInfo, null);
        }
    }
}
