/*
 * Bridges the Remoting client sink chain to GrpcChannelBase. The formatter sink ahead of this one
 * passes the serialized call as headers and a stream. CreateRequestData wraps them in a
 * RemotingMessageData with a target connection id and a display method name, and SendRequest
 * returns a task for the response. ProcessMessage blocks on that task, while AsyncProcessRequest
 * continues it into AsyncProcessResponse, which hands the response or the fault to the sink stack.
 * GrpcOutboundRequestSinkProvider, placed last in the provider chain, returns the channel's shared
 * sink.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting

{
    /// <summary>
    /// For sending remote method calls to a server, and receiving the response.
    /// Packages the request in a serialized remote call request, and forwards it to the outside.
    /// Returns the eventually received response packages its contents.
    /// </summary>
    public class GrpcOutboundRequestSink : IClientChannelSink
    {
        #region IChannelSinkBase Members

        /// <summary>
        /// This sink is always the last in the chain.
        /// </summary>
        public IClientChannelSink NextChannelSink => null;

        public System.Collections.IDictionary Properties { get; private set; }

        public GrpcChannelBase Channel { get; private set; }

        public GrpcOutboundRequestSink(GrpcChannelBase channel)
        {
            this.Channel = channel;
        }

        /// <remarks>There is no next sink to dispatch to.</remarks>
        public void AsyncProcessRequest(
            IClientChannelSinkStack sinkStack,
            IMessage msg,
            ITransportHeaders headers, 
            Stream stream)
        {
            RemotingMessageData requestData = CreateRequestData(msg, headers, stream);

            // The completed response task itself is passed on as the state argument, and the
            // headers and stream arguments are unused.
            Channel.SendRequest(requestData).ContinueWith(t => 
                AsyncProcessResponse(sinkStack, t, null, null));
        }

        public void AsyncProcessResponse(
            IClientResponseChannelSinkStack sinkStack,
            object state,
            ITransportHeaders headers,
            Stream stream)
        {
            try
            {
                var task = (Task<RemotingMessageData>)state;
                if (task.IsFaulted)
                {
                    // A faulted task reports its AggregateException. A cancelled task makes
                    // task.Result throw, and the catch below wraps that in a RemoteCallFailed
                    // exception.
                    sinkStack.DispatchException(task.Exception);
                }
                else
                {
                    sinkStack.AsyncProcessResponse(task.Result.Headers, task.Result.Stream);
                }
            } 
            catch (Exception ex) 
            {
                sinkStack.DispatchException(new Exception(ErrorStrings.GroundLink_RemoteCallFailed, ex));
            }
        }


        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            // This sink supplies no request stream of its own.
            return null;
        }

        #endregion
        #region IClientChannelSink Members
        
        public void ProcessMessage(
            IMessage msg,
            ITransportHeaders requestHeaders,
            Stream requestStream,
            out ITransportHeaders responseHeaders,
            out Stream responseStream)
        {
            RemotingMessageData requestData = CreateRequestData(msg, requestHeaders, requestStream);
            Task<RemotingMessageData> responseTask = Channel.SendRequest(requestData);
            
            // A faulted or cancelled task makes Wait throw an AggregateException to the caller.
            responseTask.Wait();
            responseHeaders = responseTask.Result.Headers;
            responseStream = responseTask.Result.Stream;
        }

        #endregion

        private RemotingMessageData CreateRequestData(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream)
        {
            var msgCall = (IMethodCallMessage) msg;
            string requestUri = ResolveMethodCallRequestUri(msgCall);
            var requestData = RemotingMessageData.CreateRequest(requestUri, requestHeaders, requestStream);
            requestData.ConnectionId = ResolveConnectionIdFromRequestUri(requestUri);
            
            // Example: TypeName "MyAppCore.Remoting.MyServer, MyAppCore" with method "Ping" gives
            // "MyServer.Ping()", the name GetTimeout looks up.
            string typeName = msgCall.TypeName.Split(new char[] {','})[0].Split(new char[] {'.'}).Last();
            requestData.MethodName = typeName + "." + msgCall.MethodName + "()";

            return requestData;
        }

        private string ResolveMethodCallRequestUri(IMethodCallMessage msg)
        {
            // A full url yields its path; when Parse fails, for example on an already relative
            // "/abc/X.rem", the original Uri is used unchanged.
            Channel.Parse(msg.Uri, out string uri);
            return uri ?? msg.Uri;
        }

        /// <summary>
        /// Example: "/abc/MyServer.rem" splits into "", "abc" and "MyServer.rem", giving "abc";
        /// "/MyServer.rem" has only two parts and gives "".
        /// </summary>
        private string ResolveConnectionIdFromRequestUri(string requestUri)
        {
            string connectionId = "";

            // Resolve ConnectionId from the URI that is requested.
            // Example URI: /{connectionId}/MyAppCore.Remoting.MyServer.rem
            // (Mono's object URIs come without the leading "/".)
            if (!requestUri.StartsWith("/"))
                requestUri = "/" + requestUri;
            
            if (requestUri.StartsWith("/"))
            {
                string[] uriParts = requestUri.Split('/');
                if (uriParts.Length > 2)
                {
                    connectionId = uriParts[1];
                }
            }

            return connectionId;
        }
    }
	
	#region Sink Provider
	
    class GrpcOutboundRequestSinkProvider : IClientChannelSinkProvider
    {
        public IClientChannelSinkProvider Next { get; set; }
        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            // The sender must be a GrpcChannelBase, otherwise the cast throws; every url gets the
            // same shared sink.
            return ((GrpcChannelBase)channel).GetOutboundRequestSink(url, remoteChannelData);
        }
    }
	
	#endregion

}
