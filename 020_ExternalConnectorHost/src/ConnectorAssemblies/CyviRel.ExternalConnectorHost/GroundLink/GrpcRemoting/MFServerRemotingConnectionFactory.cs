/*
 * Creates MFServerRemotingConnection instances for the service. The virtual Create lets a derived
 * factory return a connection subclass.
 */
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public class MFServerRemotingConnectionFactory
    {
        public virtual MFServerRemotingConnection Create(MFServerRemotingService service, uint connectionId, Dictionary<string, string> headers)
        {
            return new MFServerRemotingConnection(service, connectionId, headers);
        }
    }
}
