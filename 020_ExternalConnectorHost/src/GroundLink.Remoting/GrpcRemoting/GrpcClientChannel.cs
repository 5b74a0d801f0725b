/*
 * Client-side channel that opens one gRPC channel to a server and wraps it in a single
 * GrpcRemoteServerConnection, registered with the base class. Connect and Disconnect are
 * serialized by statusLock, StartListening and StopListening map onto them, and the finalizer
 * disconnects. Outbound requests all go through this one connection, because GetConnection ignores
 * the id. When the connection closes, the channel tears itself down before raising Disconnected.
 */
using Grpc.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting

{
    public class GrpcClientChannel : GrpcChannelBase
    {
        public bool IsConnected => Connection != null && !Connection.IsClosed;

        protected Channel GrpcChannel { get; private set; }

        protected IRPCGroundLink.IRPCGroundLinkClient Client { get; private set; }

        public GrpcRemoteServerConnection Connection { get; private set; }

        private readonly object statusLock = new object();

        public override string ChannelName => "grpc-client";

        ~GrpcClientChannel()
        {
            StopListening(null);
        }

        public override string GetChannelUri()
        {
            return $"grpc://grpc-remoting";
        }
        
        public override void StartListening(object data)
        {
            Connect((GrpcClientChannelSettings) data);
        }

        public override void StopListening(object data)
        {
            Disconnect();
        }

        public virtual void Connect(GrpcClientChannelSettings settings, Dictionary<string, string> headers = null)
        {
            lock (statusLock)
            {
                if (IsConnected)
                    throw new InvalidCastException("Already connected!");

                // A caller-supplied dictionary is modified in place, and Dictionary.Add throws if
                // it already contains one of these keys.
                headers = headers ?? new Dictionary<string, string>();
                headers.Add("cyvirel-groundlink-split-message-support", "1");
                headers.Add("cyvirel-groundlink-local-sponsorship", "1");
                if (!string.IsNullOrEmpty(settings?.SharedSecret)) 
                {
                    // The shared secret travels as a request header, and only when it is
                    // non-empty.
                    headers.Add("cyvirel-groundlink-sharedkey", settings.SharedSecret);
                }

                try
                {
                    // Credentials stay insecure unless Secure is set; in that case SSL credentials
                    // are built from the PEM roots returned by TrustedRootCertificateLoader.
                    ChannelCredentials auth = ChannelCredentials.Insecure;

                    if (settings.Secure)
                    {
                        var certLoader = new TrustedRootCertificateLoader();
                        auth = new SslCredentials(certLoader.GetRootCertificatesAsPem(false));
                    }

                    // Endpoint is cast to int and used as the port.
                    GrpcChannel = new Channel(settings.NetworkAddress, (int)settings.Endpoint, auth);
                    Client = new IRPCGroundLink.IRPCGroundLinkClient(GrpcChannel);

                    Connection = new GrpcRemoteServerConnection(Client, headers);
                    // The single connection always has Id "1".
                    Connection.Id = "1";

                    RegisterConnection(Connection);
                }
                catch (Exception)
                {
                    // A failure part-way through tears down whatever was created, clears
                    // Connection and rethrows.
                    Disconnect();

                    Connection = null;
                    throw;
                }
            }
        }
        
        public virtual void Disconnect()
        {
            lock (statusLock)
            {
                DestroyAllConnections();

                // Blocks until the gRPC channel has finished shutting down.
                GrpcChannel?.ShutdownAsync().Wait();
                GrpcChannel = null;
                Client = null;
            }
        }

        public override IGrpcRemotingConnection GetConnection(string id)
        {
            return this.Connection;
        }

        protected override void OnConnectionClosed(GrpcConnectionEventArgs eventArgs)
        {
            // Connection is cleared first so IsConnected reads false before the teardown and
            // before Disconnected is raised.
            Connection = null;
            Disconnect();

            base.OnConnectionClosed(eventArgs);
        }
    }
}
