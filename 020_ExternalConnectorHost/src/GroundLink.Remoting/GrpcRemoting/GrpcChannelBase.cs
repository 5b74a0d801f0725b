/*
 * Adapts the .NET Remoting channel interfaces to gRPC connections. Outbound calls pass through a
 * binary client formatter sink into GrpcOutboundRequestSink, which hands a RemotingMessageData to
 * SendRequest. Inbound messages are reassembled per connection by a GroundLinkMessageBuilder, then
 * dispatched either as requests to the server sink chain or as responses to the matching pending
 * RemoteCall. The constructor builds both sink provider chains. Connections, per-connection
 * builders and pending calls are shared state guarded by locks or a concurrent dictionary. A
 * connection's Closed event removes it and cancels its pending calls. Call timeouts come from
 * per-method overrides or else from the ambient RemoteCallControl.Timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting

{
    /// <summary>
    /// Subclasses supply ChannelName and add connections through RegisterConnection; everything
    /// after that (message reassembly, request dispatch, response matching, cleanup on close) is
    /// handled here.
    /// </summary>
    public abstract class GrpcChannelBase: IChannel, IChannelSender, IChannelReceiver
    {
        #region Channel Base overrides

        public abstract string ChannelName { get; }

        public virtual event EventHandler<GrpcConnectionEventArgs> Connected;

        public virtual event EventHandler<GrpcConnectionEventArgs> Disconnected;

        /// <summary>
        /// Starts as null; CreateInboundRequestSinkProviderChain hands it to each server provider's
        /// GetChannelData, and ChannelData exposes it as the channel's data.
        /// </summary>
        protected IChannelDataStore DataStore { get; set; } = null;

        protected IClientChannelSinkProvider ClientSinkProviderChain { get; set; } = null;
        
        protected IServerChannelSinkProvider ServerSinkProviderChain { get; set; } = null;
        
        public int ChannelPriority { get; set; } = 1;

        public GroundLinkLogger Logger { get; set; }

        /// <summary>
        /// Returns null and sets objectUri to null if the url can not be parsed.
        /// </summary>
        public virtual string Parse(string url, out string objectUri)
        {
            objectUri = null;
            string authority = null;
            try
            {
                Uri myUri = new Uri(url);
                authority = myUri.Authority;
                objectUri = myUri.AbsolutePath;
            }
            catch (Exception)
            {
                objectUri = null;
                authority = null;
            }

            return authority;
        }
        
        /// <summary>
        /// With a url, only objectUri is taken from it; otherwise the first ChannelUris entry of an
        /// IChannelDataStore becomes the url if it parses. A sink is created from the provider
        /// chain either way, so the formatter sink comes first and GrpcOutboundRequestSink last.
        /// </summary>
        public virtual IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectUri)
        {
            objectUri = null;

            if (url != null)
            {
                Parse(url, out objectUri);
            }
            else if (remoteChannelData != null)
            {
                IChannelDataStore data = remoteChannelData as IChannelDataStore;
                if (data != null)
                {
                    if (Parse(data.ChannelUris[0], out objectUri) != null)
                    {
                        url = data.ChannelUris[0];
                    }
                }
            }

            return (IMessageSink) ClientSinkProviderChain.CreateSink(this, url, remoteChannelData);
        }

        public object ChannelData => DataStore;

        public virtual string[] GetUrlsForUri(string objectUri)
        {
            if (!objectUri.StartsWith("/")) 
                objectUri = "/" + objectUri;

            return new[] {GetChannelUri() + objectUri};
        }

        public virtual void StartListening(object data)
        {
            // The base channel has no listener of its own; GrpcClientChannel overrides both
            // methods to connect and disconnect.
            throw new NotSupportedException();
        }

        public virtual void StopListening(object data)
        {
            throw new NotSupportedException();
        }

        public virtual string GetChannelUri()
        {
            return $"grpc://{ChannelName}";

        }

        protected virtual Dictionary<string,string> GetProviderProperties()
        {
            var properties = new Dictionary<string, string>();
            // Enum.GetName yields "Full"; both formatter providers built below receive this same
            // property set.
            properties["typeFilterLevel"] =
                Enum.GetName(typeof(TypeFilterLevel), TypeFilterLevel.Full);
            return properties;
        }
        
        protected virtual void CreateInboundRequestSinkProviderChain()
        {
            // The provider is created with no next provider, and the loop lets every provider in
            // the chain write its channel data into DataStore.
            ServerSinkProviderChain = new BinaryServerFormatterSinkProvider(GetProviderProperties(), null) as IServerChannelSinkProvider;
            for (var provider = ServerSinkProviderChain; provider != null; provider = provider.Next)
            {
                provider.GetChannelData(DataStore);
            }
        }

        protected virtual void CreateOutboundRequestSinkProviderChain()
        {
            // Walks to the tail of the formatter's provider chain and appends
            // GrpcOutboundRequestSinkProvider, so serialized calls always end at the gRPC outbound
            // sink.
            ClientSinkProviderChain = new BinaryClientFormatterSinkProvider(GetProviderProperties(), null) as IClientChannelSinkProvider;
            
            IClientChannelSinkProvider provider = ClientSinkProviderChain;
            while (provider.Next != null)
            {
                provider = provider.Next;
            }

            provider.Next = new GrpcOutboundRequestSinkProvider();
        }
        
        /// <summary>
        /// One sink instance is created lazily and returned for every url; the url and
        /// remoteChannelData arguments do not affect the result.
        /// </summary>
        GrpcOutboundRequestSink outboundSink = null;

        public GrpcOutboundRequestSink GetOutboundRequestSink(string url, object remoteChannelData)
        {
            if (outboundSink == null)
            {
                outboundSink = new GrpcOutboundRequestSink(this);
            }
            
            return outboundSink;
        }
        
        GrpcInboundRequestSink inboundSink = null;

        /// <summary>
        /// The server sink chain is built on the first inbound request, from
        /// ServerSinkProviderChain with this channel as receiver, and is reused afterwards.
        /// </summary>
        GrpcInboundRequestSink GetInboundRequestSink()
        {
            if (inboundSink == null)
            {
                var next = ChannelServices.CreateServerChannelSinkChain(ServerSinkProviderChain, this);
                inboundSink = new GrpcInboundRequestSink(next, Logger);
            }
            
            return inboundSink;
        }
        #endregion
        #region Connection handling
        /// <summary>
        /// The lock on this set also covers adding builders to msgBuildersByConnection, so a
        /// connection and its builder are registered together.
        /// </summary>
        protected readonly HashSet<IGrpcRemotingConnection> connections = new HashSet<IGrpcRemotingConnection>();

        
        /// <summary>
        /// Returns all open connections associated with this channel.
        /// </summary>
        /// <returns></returns>
        public virtual IGrpcRemotingConnection[] GetConnections()
        {
            lock (connections)
            {
                return connections.ToArray();
            }
        }

        /// <summary>
        /// Get an open connection associated with this channel or null if no such connection found.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual IGrpcRemotingConnection GetConnection(string id)
        {
            lock (connections)
            {
                // Matches only connections with this Id that are still open; returns null when
                // none match.
                return connections.FirstOrDefault(c => c.Id == id && !c.IsClosed);
            }
        }

        /// <summary>
        /// Close all connections and remove them from the channel.
        /// </summary>
        protected void DestroyAllConnections()
        {
            // Close is called on a copy so the set is not enumerated while it changes. Each Close
            // raises Closed, whose handler from RegisterConnection runs later on the thread pool
            // and removes the connection again.
            lock (connections)
            {
                // Close any open connections associated with this channel.
                var currentConnections = connections.ToArray();
                foreach (var connection in currentConnections)
                {
                    connection.Close(null);
                }

                connections.Clear();
            }
        }

        /// <summary>
        /// Keyed by RemoteCall.Id and looked up by response.RequestId; entries are removed by the
        /// continuation registered in RegisterRemoteCall.
        /// </summary>
        private readonly Dictionary<string, RemoteCall> pendingRequests  = new Dictionary<string, RemoteCall>();
        
        /// <summary>
        /// Each connection gets its own builder, and raw messages are fed to it in arrival order.
        /// Only when ProcessMessageReceived reports a complete message is it dispatched, on the
        /// thread pool, so request handling does not block the receive callback. For
        /// GrpcOpenClientConnection, attaching MessageReceived is what starts reading the stream.
        /// Connected fires only after both handlers are attached.
        /// </summary>
        protected void RegisterConnection(IGrpcRemotingConnection connection)
        {
            GroundLinkMessageBuilder msgBuilder;
            lock (connections)
            {
                connections.Add(connection);
                
                msgBuilder = new GroundLinkMessageBuilder(Logger);
                msgBuildersByConnection[connection] = msgBuilder;
            }

            connection.MessageReceived += (sender, e) =>
            {
                if(msgBuilder.ProcessMessageReceived(e.Message, out RemotingMessageData msgData))
                    Task.Run(() => OnMessageReceived(connection, msgData));
            };
            
            connection.Closed += (sender, e) =>
            {
                Task.Run(() => OnConnectionClosed(e));
            };
            
            Connected?.Invoke(this, new GrpcConnectionEventArgs(connection));
        }

        protected virtual void OnConnectionClosed(GrpcConnectionEventArgs eventArgs)
        {
            // Removal happens before Disconnected is raised, so handlers no longer see the
            // connection in GetConnections.
            RemoveConnection(eventArgs.Connection);
            
            Disconnected?.Invoke(this, eventArgs);
        }
            
        protected void RemoveConnection(IGrpcRemotingConnection connection)
        {
            // Reset on the removed builder discards any partly assembled message for that
            // connection.
            lock (connections)
            {
                connections.Remove(connection);
                if (msgBuildersByConnection.TryRemove(connection, out GroundLinkMessageBuilder mb))
                {
                    mb.Reset();
                }
            }

            lock (pendingRequests)
            {
                // Only calls sent over this connection are cancelled; cancelling completes their
                // tasks, and the continuation from RegisterRemoteCall then removes them from
                // pendingRequests.
                foreach (RemoteCall remoteCall in pendingRequests.Values)
                {
                    if (remoteCall.ConnectionId == connection.Id)
                    {
                        remoteCall.Cancel();
                    }
                }
            }
        }

     
        /// <summary>
        /// Send remote call request.
        /// Returns a task that completes when a response has been received.
        /// </summary>
        public Task<RemotingMessageData> SendRequest(RemotingMessageData requestData)
        {
            // GrpcClientChannel overrides GetConnection to ignore the id and return its single
            // connection.
            var connection = GetConnection(requestData.ConnectionId);
            if (connection == null || connection.IsClosed)
            {
                throw new OperationCanceledException(ErrorStrings.GroundLink_ConnectionClosed);
            }

            var remoteCall = new RemoteCall(requestData, Logger);
            try
            {
                // The call is registered before anything is sent, so a response that arrives
                // quickly can still find its entry.
                RegisterRemoteCall(remoteCall);
                var messageSender = new GroundLinkMessageSender(connection, MaxMessageSizeToSend, Logger);
                
                // Example: a MethodName of "MyServer.Ping()" with a per-method entry uses that
                // value; otherwise the ambient timeout class applies.
                int timeout = GetTimeout(requestData.MethodName);
                return remoteCall.InvokeAsync(messageSender, timeout, false);
            }
            catch (Exception e)
            {
                // Any failure while sending closes the whole connection, fails this call's task
                // and rethrows to the caller.
                connection.Close(e);
                remoteCall.Fail(e);
                throw;
            }
        }

        /// <summary>
        /// Register remote call so that it will be removed when task completes and so that we can match response.
        /// </summary>
        private void RegisterRemoteCall(RemoteCall remoteCall)
        {
            // A call that has already finished is rejected, since its continuation would remove it
            // before it could ever be matched.
            if (remoteCall.IsFinished)
                throw new ArgumentException();

            // The continuation runs on every completion (response, fault, timeout or cancel), so
            // entries never outlive their task.
            remoteCall.Task.ContinueWith(t =>
            {
                DequeuePendingRequest(remoteCall.Id);
            });

            lock (pendingRequests)
            {
                pendingRequests.Add(remoteCall.Id, remoteCall);
            }
        }

        private void OnMessageReceived(IGrpcRemotingConnection connection, RemotingMessageData msgData)
        {
            // Messages of any other type are ignored.
            if (msgData.Type == RemotingMessageType.Request)
            {
                OnRequestReceived(connection, msgData);
            }
            else if (msgData.Type == RemotingMessageType.Response)
            {
                OnResponseReceived(connection, msgData);
            }
        }

        private void OnRequestReceived(IGrpcRemotingConnection connection, RemotingMessageData request)
        {
            RemotingMessageData response;
            try
            {
                // Exceptions from the server sink chain are turned into an error response that
                // carries only the exception message; a null response means nothing is sent back.
                response = GetInboundRequestSink().OnRequestReceived(request);
            }
            catch (Exception ex)
            {
                // If there's an exception, send an error message back instead.
                response = RemotingMessageData.CreateErrorResponse(request.RequestId, ex.Message);
            }

            if (response != null)
            {
                try
                {
                    var messageSender = new GroundLinkMessageSender(connection, MaxMessageSizeToSend, Logger);
                    // The reply must be sent before the request's response deadline; a send
                    // failure closes the connection instead of propagating.
                    messageSender.SendMessage(response, request.GetResponseDeadline());
                }
                catch (Exception ex)
                {
                    connection.Close(ex);
                }
            }
        }

        private void DequeuePendingRequest(string requestId)
        {
            lock (pendingRequests)
            {
                pendingRequests.Remove(requestId);
            }
        }
        
        private void OnResponseReceived(IGrpcRemotingConnection connection, RemotingMessageData response)
        {
            bool containsPendingRequest;
            RemoteCall pendingRequest;
            
            lock (pendingRequests)
            {
                // The lookup is done under the lock and the call is completed outside it, so
                // ResponseReceived never runs while pendingRequests is locked.
                containsPendingRequest = pendingRequests.TryGetValue(response.RequestId, out pendingRequest);
            }

            if (containsPendingRequest)
            {
                pendingRequest.ResponseReceived(response);
            }
            else
            {
                // Responses that arrive after their call was removed, for example after a timeout
                // or cancellation, are only traced.
                Logger?.TraceVerbose(GroundLinkTraceCategory.RemoteCall, "No pending request found: " + response.RequestId);
            }
        }


        #endregion
        #region Call timeout handling

        /// <summary>
        /// Values are in milliseconds; -1 means no timeout and 0 means immediate.
        /// </summary>
        protected int quickTimeout = 15 * 1000;
        protected int defaultTimeout = 60 * 1000;
        protected int extendedTimeout = 600 * 1000;

        /// <summary>
        /// TimeoutSettings values are in seconds and are converted to milliseconds, with anything
        /// below -1 raised to -1. Example: Quick = 20 gives 20000, and Extended = -5 gives -1. Null
        /// settings fall back to a default TimeoutSettings instance.
        /// </summary>
        public virtual void SetTimeouts(TimeoutSettings timeoutSettings)
        {
            if(timeoutSettings == null)
                timeoutSettings = new TimeoutSettings();

            var methodTimeouts = new Dictionary<string, int>();
            if (timeoutSettings.MethodTimeouts != null)
            {
                foreach (var methodTimeout in timeoutSettings.MethodTimeouts)
                {
                    // Entries without a timeout or a name are skipped; a later entry with the same
                    // name overwrites an earlier one.
                    if (methodTimeout.Timeout != null && !string.IsNullOrEmpty(methodTimeout.Name))
                    {
                        methodTimeouts[methodTimeout.Name] = Math.Max(-1, methodTimeout.Timeout.Value * 1000);
                    }
                }
            }


            quickTimeout = Math.Max(-1, timeoutSettings.Quick * 1000);
            defaultTimeout = Math.Max(-1, timeoutSettings.Default * 1000);
            extendedTimeout = Math.Max(-1, timeoutSettings.Extended * 1000);
            // The field is replaced with a newly built dictionary rather than changed in place, so
            // GetTimeout reads either the old map or the new one.
            this.methodTimeouts = methodTimeouts;

        }

        /// <summary>
        /// Unlike the overload above, these values are already in milliseconds; the per-method map
        /// is copied, so later changes by the caller have no effect.
        /// </summary>
        public virtual void SetTimeouts(int quick, int normal, int extended, Dictionary<string, int> methodTimeouts = null)
        {
            quickTimeout = Math.Max(-1, quick);
            defaultTimeout = Math.Max(-1, normal);
            extendedTimeout = Math.Max(-1, extended);
            this.methodTimeouts = methodTimeouts == null ? new Dictionary<string, int>() : new Dictionary<string, int>(methodTimeouts);
        }

        protected Dictionary<string,int> methodTimeouts = new Dictionary<string, int>();

        public virtual int GetTimeout(string methodName = null)
        {
            // A per-method entry always wins over the ambient timeout class.
            if (!string.IsNullOrEmpty(methodName) && methodTimeouts.TryGetValue(methodName, out int t))
            {
                return t;
            }
            
            // RemoteCallControl.Timeout selects the class; unknown values fall back to
            // defaultTimeout.
            switch (RemoteCallControl.Timeout)
            {
                case RemoteCallTimeout.Default:
                    return defaultTimeout;
                    case RemoteCallTimeout.Quick:
                        return quickTimeout;
                        case RemoteCallTimeout.Extended:
                            return extendedTimeout;
                case RemoteCallTimeout.None:
                    return -1;
                case RemoteCallTimeout.Immediate:
                    return 0;
                default:
                    return defaultTimeout;
            }
        }


        #endregion
        #region Misc


        /// <summary>
        /// Maximum message size that can be sent to the other peer.
        /// (Value to be actually used is negotiated during handshake, this one is the maximum that we're willing to accept.)
        /// </summary>
        public int MaxMessageSizeToSend { get; set; } = -1;

        /// <summary>
        /// Entries are added in RegisterConnection and removed in RemoveConnection.
        /// </summary>
        private readonly ConcurrentDictionary<IGrpcRemotingConnection, GroundLinkMessageBuilder>
            msgBuildersByConnection = new ConcurrentDictionary<IGrpcRemotingConnection, GroundLinkMessageBuilder>();

        /// <summary>
        /// The virtual chain builders run here, so subclass overrides execute before the subclass
        /// constructor body.
        /// </summary>
        protected GrpcChannelBase()
        {
            CreateInboundRequestSinkProviderChain();
            CreateOutboundRequestSinkProviderChain();
        }

        #endregion
    }
}
