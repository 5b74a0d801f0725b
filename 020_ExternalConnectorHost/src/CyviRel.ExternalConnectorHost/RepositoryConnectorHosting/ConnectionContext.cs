/*
 * Wraps a StoredConnection for outside callers by copying its id and remote connection handle
 * once, at construction, so later changes to the stored connection object are not picked up here.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// A simplified connection context for external usage..
    /// </summary>
    public class ConnectionContext
    {
        public ConnectionContext(StoredConnection connection)
        {
            Id = connection.Id;
            Handle = connection.ConnectionHandle;
        }

        public string Id { get; private set; }
        public RemoteRef<IRepositoryConnection> Handle { get; private set; }

        public IRepositoryConnection GetConnection()
        {
            // Reads the target through the remote reference on every call instead of caching the
            // connection object.
            return Handle.Target;
        }
    }
}
