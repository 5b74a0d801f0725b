/*
 * Bridges the vault data-access listener to connection objects. The listener is activated and
 * deactivated through IServerVaultDataAccess. NotifyConnectionOpen, NotifyConnectionClosed and
 * NotifyMessageReceived feed connection events and inbound messages in, and the service keeps a
 * concurrent map of connections by id. Outbound messages are serialized and handed back to the
 * data-access layer with their connection id. A close reported through NotifyConnectionClosed
 * removes and closes the connection, while a connection closed locally raises Closed, which
 * removes it and asks the data-access layer to close it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public class MFServerRemotingService : IGrpcRemotingService
    {
        private readonly MFServerRemotingConnectionFactory
            connectionFactory;
        private readonly IServerVaultDataAccess
            serverVaultDataAccess;
        private readonly ConcurrentDictionary<uint, MFServerRemotingConnection>
            connections = new ConcurrentDictionary<uint, MFServerRemotingConnection>();

        public virtual event EventHandler<GrpcConnectionEventArgs>
            ClientConnected;
        public virtual event EventHandler<GrpcAuthenticationEventArgs>
            Authenticate;

        public MFServerRemotingService(
            IServerVaultDataAccess serverVaultDataAccess,
            MFServerRemotingConnectionFactory connectionFactory = null
            )
        {
            if (serverVaultDataAccess == null)
                throw new ArgumentNullException(nameof(serverVaultDataAccess));

            this.serverVaultDataAccess = serverVaultDataAccess;
            this.connectionFactory = connectionFactory ?? new MFServerRemotingConnectionFactory();
        }

        public void Start(GrpcRemotingServiceSettings settings)
        {
            this.ActivateListener();
        }

        public virtual void Stop()
        {
            this.DeactivateListener();
        }

        public virtual void ActivateListener()
        {
            this.serverVaultDataAccess.ActivateGroundLinkListener();
        }

        public virtual void DeactivateListener()
        {
            this.serverVaultDataAccess.DeactivateGroundLinkListener();
        }

        public virtual void SendMessage(uint connectionId, GroundLinkMessage message)
        {
            this.serverVaultDataAccess.SendGroundLinkMessage(connectionId, message.Serialize());
        }

        public void CloseConnection(uint connectionId)
        {
            this.serverVaultDataAccess.CloseGroundLinkConnection(connectionId);
        }

        public void NotifyConnectionOpen(uint connectionId, Dictionary<string, string> headers)
        {
            // The keys are copied to an array first because the loop writes into the dictionary. A
            // key ending in "-pct", in any case, is decoded into a key without the suffix:
            // "name-pct" = "a%20b" adds "name" = "a b". An existing key of that name is
            // overwritten, and the encoded entry is kept.
            foreach (var headerKey in Enumerable.ToArray(headers.Keys))
            {
                if (headerKey.ToLower().EndsWith("-pct"))     // Percent encoded
                {
                    string headerKeyNoPercentSuffix = headerKey.Substring(0, headerKey.Length - 4);
                    headers[headerKeyNoPercentSuffix] = Uri.UnescapeDataString(headers[headerKey]);
                }
            }

            // Authenticate runs before the connection is created, so an exception from a handler
            // stops registration.
            this.Authenticate?.Invoke(this, new GrpcAuthenticationEventArgs(headers));

            var connection = this.connectionFactory.Create(this, connectionId, headers);
            // The Closed handler is attached before TryAdd. A duplicate id throws, and then the
            // connection is not registered and ClientConnected is not raised.
            connection.Closed += this.OnConnectionDisposed;
            if (!this.connections.TryAdd(connectionId, connection))
                throw new Exception("Connection already exists.");

            this.ClientConnected?.Invoke(this, new GrpcConnectionEventArgs(connection, null));
        }

        public void NotifyConnectionClosed(uint connectionId)
        {
            // The handler is detached before Close, so closing does not run OnConnectionDisposed
            // and send a close request back for a connection already reported closed.
            if (this.connections.TryRemove(connectionId, out var connection))
            {
                connection.Closed -= OnConnectionDisposed;
                connection.Close();
            }
        }

        public void NotifyMessageReceived(uint connectionId, GroundLinkMessage message)
        {
            // Messages for unknown connection ids are dropped.
            if (this.connections.TryGetValue(connectionId, out var connection))
            {
                connection.NotifyMessageReceived(message);
            }
        }

        public void NotifyMessageReceived(uint connectionId, byte[] messageData)
        {
            var message = GroundLinkMessage.Deserialize(messageData);
            this.NotifyMessageReceived(connectionId, message);
        }

        /// <summary>
        /// Runs when a registered connection is closed other than through NotifyConnectionClosed.
        /// It unsubscribes, removes the connection from the map and asks the data-access layer to
        /// close it.
        /// </summary>
        protected virtual void OnConnectionDisposed(object sender, GrpcConnectionEventArgs args)
        {
            var connection = (MFServerRemotingConnection)args.Connection;
            connection.Closed -= this.OnConnectionDisposed;
            this.connections.TryRemove(connection.ConnectionId, out connection);
            this.CloseConnection(connection.ConnectionId);
        }
    }
}
