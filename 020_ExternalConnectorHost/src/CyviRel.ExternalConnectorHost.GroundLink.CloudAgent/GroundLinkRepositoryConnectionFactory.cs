/*
 * Creates a GroundLinkRepositoryConnection from remote connection info and an optional remote
 * repository connection, which defaults to null; Create is virtual so it can be overridden.
 */
using CyviRel.ExternalConnectorHost.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class GroundLinkRepositoryConnectionFactory
    {
        public virtual GroundLinkRepositoryConnection Create(CyviRel.GroundLink.RemoteConnectionInfo connectionInfo, CyviRel.Extensibility.ExternalRepositories.IRepositoryConnection remoteConnection = null)
        {
            return new GroundLinkRepositoryConnection(connectionInfo, remoteConnection);
        }
    }
}
