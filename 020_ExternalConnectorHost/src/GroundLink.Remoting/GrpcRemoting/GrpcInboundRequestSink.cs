using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting

{
    /// <summary>
    /// For receiving remote server requests (= method invocations).
    /// Handles deserializing the request data, and dispatching the returned response.
    /// </summary>
    public class GrpcInboundRequestSink : IServerChannelSink
    {
        GroundLinkLogger logger;

        #region IServerChannelSink Members

        public IServerChannelSink NextChannelSink { get; private set; }
        
        public IDictionary Properties { get; private set; }

        public GrpcInboundRequestSink(IServerChannelSink nextSink, GroundLinkLogger logger = null)
        {
            NextChannelSink = nextSink;
            this.logger = logger;
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            throw new NotSupportedException();
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
        {
            return null;
        }

        /// <remarks>Do not call this method directly to use the sink - use <see cref="OnRequestReceived"/>.</remarks>
        public ServerProcessing ProcessMessage(
        IServerChannelSinkStack sinkStack,
        IMessage requestMsg,
        ITransportHeaders requestHeaders,
        Stream requestStream,
        out IMessage responseMsg,
        out ITransportHeaders responseHeaders,
        out Stream responseStream)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Called when an inbound remote call request (method invocation) has been received,
        /// Synchronously dispatches the request to the next sink ("inside"),
        /// and returns the response data.
        /// </summary>
        public RemotingMessageData OnRequestReceived(RemotingMessageData request)
        {
            // create sink stack
            var sinkStack = new ServerChannelSinkStack();
            sinkStack.Push(this, null);

            request.Headers["__CustomErrorsEnabled"] = false;

            DateTime start = DateTime.Now;
            string methodCall = request.MethodName ?? "Unknown.Unknown()";
            int threadId = Thread.CurrentThread.ManagedThreadId;

            logger?.TraceVerbose(GroundLinkTraceCategory.RemoteCall, "Called: {0} Request: {1} Thread: {2}", methodCall, request.RequestId, threadId);

            // dispatch request to the next sink
            ServerProcessing processing = NextChannelSink.ProcessMessage(sinkStack, null, request.Headers, request.Stream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream);

            if (logger != null)
            {
                string resultType;
                if (responseMsg == null)
                {
                    resultType = Enum.GetName(typeof(ServerProcessing), processing);
                }
                else
                {
                    resultType = (responseMsg as IMethodReturnMessage)?.Exception == null ? "Returning" : "Throwing";
                }

                logger.TraceVerbose(GroundLinkTraceCategory.RemoteCall, "{0}: {1} in {2} ms, Request: {3} Thread: {4}", resultType, methodCall, (DateTime.Now - start).TotalMilliseconds, request.RequestId, threadId);
            }

            // result must be "complete" since this Sink does not support async dispatching
            if (processing == ServerProcessing.Async) {
                throw new NotSupportedException("Async processing not supported by sink.");
            }

            // pop this sink off the stack
            sinkStack.Pop(this);

            // return response data
            return RemotingMessageData.CreateResponse(request.RequestId, responseHeaders, responseStream);
        }
    }
}
