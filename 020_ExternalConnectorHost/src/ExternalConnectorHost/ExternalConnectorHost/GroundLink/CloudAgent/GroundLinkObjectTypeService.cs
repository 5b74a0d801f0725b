/*
 * Exposes a remote external object type service locally through the GroundLink base class.
 * Connection ids come from the stored service info, while connection opening and configurability
 * are forwarded to the remote service once it is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading;
using Grpc.Core;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFiles.VAF.Configuration;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.GroundLink;
using CyviRel.Extensibility.Applications;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class GroundLinkObjectTypeService : GroundLinkService<IExternalObjectTypeService>, IExternalObjectTypeService
    {
        public virtual GroundLinkObjectTypeConnectionFactory ConnectionFactory { get; protected set; }

        public GroundLinkObjectTypeService(CyviRel.GroundLink.RemoteServiceInfo serviceInfo, GroundLinkObjectTypeConnectionFactory connectionFactory = null) : base(serviceInfo)
        {
            this.ConnectionFactory = connectionFactory ?? new GroundLinkObjectTypeConnectionFactory();
            // The hook is empty here, but an override would run from this base-level call before a
            // derived constructor body.
            this.UpdateConnections();
        }

        protected override void UpdateConnections()
        {
        }

        public IEnumerable<string> GetConnectionIds(Extensibility.Applications.IOperationContext operationContext, bool refresh)
        {
            // Ids come from ServiceInfo even while disconnected; operationContext and refresh are
            // not used.
            return this.ServiceInfo.GetConnections().Select(c => c.Item1.Id);
        }

        public IExternalObjectTypeConnection OpenConnection(IOperationContext operationContext, string connectionString, bool placeholderOnly = false)
        {
            // Waits up to 10 × 100 ms, about one second, for the remote service to attach before
            // giving up. The decrement runs in the condition, so at most ten sleeps happen.
            int retries = 10;
            while (this.RemoteService == null && retries-- > 0)
                Thread.Sleep(100);
            if (this.RemoteService == null)
                throw new ServiceDisconnectedException(this.ServiceInfo.VaultName, this.Name, this.Guid);
            return this.RemoteService.OpenConnection(operationContext, connectionString, placeholderOnly);
        }

        /// <summary>
        /// Reads RemoteService directly, with neither the wait nor the null check used by
        /// OpenConnection.
        /// </summary>
        public CyviRel.Extensibility.ExternalObjectTypes.ConfigurationMode Configurability => this.RemoteService.Configurability;
    }
}
