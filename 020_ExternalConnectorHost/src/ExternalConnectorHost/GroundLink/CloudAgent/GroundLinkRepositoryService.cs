using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.GroundLink;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    /// <summary>
    /// A wrapper than hosts multiple repository services in GroundLink.
    /// </summary>
    public class GroundLinkRepositoryService
        : GroundLinkService<IRepositoryConnectorService>, IRepositoryConnectorService
    {
        /// <summary>
        /// The factory used to create the connections.
        /// </summary>
        public virtual GroundLinkRepositoryConnectionFactory ConnectionFactory { get; protected set; }

        /// <summary>
        /// The connections available for this service.
        /// </summary>
        private readonly List<GroundLinkRepositoryConnection> connections = new List<GroundLinkRepositoryConnection>();

        /// <summary>
        /// The currently available connections in the host service.
        /// </summary>
        public virtual IEnumerable<GroundLinkRepositoryConnection> Connections => connections.ToArray();

        /// <summary>
        /// Creates a <see cref="IRepositoryConnectorService"/> single service extension.
        /// </summary>
        /// <param name="serviceInfo">The remote service information.</param>
        public GroundLinkRepositoryService(RemoteServiceInfo serviceInfo, GroundLinkRepositoryConnectionFactory connectionFactory = null)
            : base(serviceInfo)
        {
            this.ConnectionFactory = connectionFactory ?? new GroundLinkRepositoryConnectionFactory();
            this.UpdateConnections();
        }

        /// <inheritdoc/>
        protected override void UpdateConnections()
        {
            lock (connections)
            {
                connections.Clear();
                foreach (var connection in ServiceInfo.GetConnections())
                {
                    if (!connection.Item1.Duplicate)
                    {
                        connection.Item1.RemoteServiceGuid = ServiceInfo.RemoteGuid;
                        var wrapper = this.ConnectionFactory.Create(connection.Item1, connection.Item2);
                        connections.Add(wrapper);
                    }
                }
            }
        }

        /// <inheritdoc/>
        public virtual IEnumerable<string> GetRepositoryConnectionIds(IOperationContext operationContext, bool refresh)
        {
            lock (connections)
            {
                return connections.Select(c => c.Info.Id).ToArray();
            }
        }

        /// <inheritdoc/>
        public virtual IRepositoryConnection CreateRepositoryConnection(IOperationContext operationContext, string connectionId)
        {
            lock (connections)
            {
                return connections.First(c => c.Info.Id == connectionId);
            }
        }
    }
}
