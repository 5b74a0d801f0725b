/*
 * Represents one connection accepted by MFServerRemotingService, identified by its numeric
 * ConnectionId. Sending delegates to the service with that id. The service pushes inbound messages
 * in through NotifyMessageReceived, which raises MessageReceived. The server id and maximum
 * message size come from the handshake headers.
 */
using System;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public class MFServerRemotingConnection : IGrpcRemotingConnection
    {
        public virtual MFServerRemotingService
            RemotingService { get; private set; }
        public virtual uint
                ConnectionId { get; private set; }
        public virtual string
            Id { get; set; }
        public virtual bool 
            IsClosed { get; private set; }
        public DateTime
            LastMessageReceived { get; private set; }

        public IReadOnlyDictionary<string, string>
            Headers { get; }

        public virtual int
            MaxMessageSize { get; protected set; } = -1;

        public virtual event EventHandler<RemoteMessageReceivedEventArgs>
            MessageReceived;
        public virtual event EventHandler<GrpcConnectionEventArgs>
            Closed;

        /// <summary>
        /// A service is required. Id and MaxMessageSize are read from the headers dictionary, which
        /// is kept as Headers.
        /// </summary>
        public MFServerRemotingConnection(MFServerRemotingService service, uint connectionId, Dictionary<string, string> headers)
        {
            if (service == null)
                throw new ArgumentNullException(nameof(service));

            this.RemotingService = service;
            this.ConnectionId = connectionId;

            this.Headers = headers;
            this.Id = this.Headers.GetRemotingServerId();
            this.MaxMessageSize = this.Headers.GetMaxMessageSize();
        }

        /// <summary>
        /// The lock on this lets the closed flag flip only once. Only the first call raises Closed,
        /// outside the lock, passing along the optional exception.
        /// </summary>
        public virtual void Close(Exception ex = null)
        {
            lock (this)
            {
                if (this.IsClosed)
                    return;

                this.IsClosed = true;
            }

            this.Closed?.Invoke(this, new GrpcConnectionEventArgs(this, ex));
        }

        /// <summary>
        /// Throws OperationCanceledException once the connection is closed; otherwise the service
        /// routes the message by ConnectionId.
        /// </summary>
        public virtual void SendMessage(GroundLinkMessage message)
        {
            if (this.IsClosed)
                throw new OperationCanceledException(ErrorStrings.GroundLink_ConnectionClosed);

            this.RemotingService.SendMessage(this.ConnectionId, message);
        }

        public virtual void NotifyMessageReceived(GroundLinkMessage message)
        {
            // LastMessageReceived is updated before the handlers run.
            this.LastMessageReceived = DateTime.Now;

            this.MessageReceived?.Invoke(this, new RemoteMessageReceivedEventArgs(message));
        }
    }
}
