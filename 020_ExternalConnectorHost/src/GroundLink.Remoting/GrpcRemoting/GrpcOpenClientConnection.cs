/*
 * Serves one bidirectional gRPC stream opened by a client. Reading begins only when the first
 * MessageReceived handler is added. Each completed MoveNext raises the event with the current
 * message and then schedules the next read, so messages are delivered one at a time and in order.
 * closeTaskSource holds the closed state: Close completes it once, cancels the pending read, drops
 * the stream references and raises Closed. A faulted, cancelled or ended read closes the
 * connection, as does removing the last handler. Writes and the event accessors all lock on the
 * instance.
 */
using Grpc.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting

{
    /// <summary>
    /// Server side of a bidirectional GRPC stream opened by a client.
    /// Messages are received from the request stream and sent through the response stream.
    /// </summary>
    public class GrpcOpenClientConnection : MarshalByRefObject, IGrpcRemotingConnection
    {
        #region IGrpcRemotingConnection implementation

        /// <summary>
        /// Set to null by Close.
        /// </summary>
        public Grpc.Core.ServerCallContext Context { get; private set; }

        public string Id { get; set; } = null;

        private IAsyncStreamReader<GroundLinkMessage> requestStream;

        private IServerStreamWriter<GroundLinkMessage> responseStream;

        /// <summary>
        /// Stays -1 unless a subclass sets it.
        /// </summary>
        public virtual int MaxMessageSize { get; protected set; } = -1;
        

        /// <summary>
        /// Closed state comes only from closeTaskSource, which Close completes exactly once.
        /// </summary>
        public bool IsClosed => closeTaskSource.Task.IsCompleted;

        public DateTime LastMessageReceived { get; private set; }

        /// <summary>
        /// Contains the headers that were transmitted with the connection creation request from the client.
        /// </summary>
        public IReadOnlyDictionary<string, string> Headers { get; protected set; }

        public event EventHandler<RemoteMessageReceivedEventArgs> MessageReceived
        {
            // Synchronized accessors lock on the instance, the same monitor used by Close and
            // SendMessage.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                if(IsClosed)
                    throw new InvalidOperationException(ErrorStrings.GroundLink_ConnectionClosed);

                messageReceived += value;

                lock (myTaskLock)
                {
                    // newMessageTask is only null before the first read, so the read loop starts
                    // once and then keeps itself going from OnMoveNextRequestMessage.
                    if (messageReceived != null && newMessageTask == null)
                    {
                        StartNextMessageListener();
                    }
                }
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                messageReceived -= value;

                // Removing the last handler closes the connection, since nothing would consume
                // further messages.
                if (messageReceived == null)
                {
                    Close();
                }
            }
        }
        
        private EventHandler<RemoteMessageReceivedEventArgs> messageReceived = null;

        #endregion

        public event EventHandler<GrpcConnectionEventArgs> Closed;
        
        private readonly object myTaskLock = new object();
        private Task newMessageTask = null;
        
        private readonly TaskCompletionSource<bool> closeTaskSource = new TaskCompletionSource<bool>();
        private readonly CancellationTokenSource cancellationSource = new CancellationTokenSource();
        

        public GrpcOpenClientConnection(
            IAsyncStreamReader<GroundLinkMessage> requestStream, 
            IServerStreamWriter<GroundLinkMessage> responseStream, 
            ServerCallContext context)
        {
            this.requestStream = requestStream;
            this.responseStream = responseStream;
            this.Context = context;

            // Headers are read from the call's request metadata, and the connection Id is taken
            // from them.
            Headers = CustomHeaders.MetadataToDictionary(Context?.RequestHeaders);
            this.Id = CustomHeaders.GetRemotingServerId(Headers);
        }

        public void Close(Exception ex = null)
        {
            // Checking and completing under the lock means a second Close returns early, so Closed
            // is raised at most once; the event itself is raised outside the lock.
            lock (this)
            {
                if (IsClosed)
                    return;
                
                cancellationSource.Cancel();

                closeTaskSource.SetResult(true);
            }

            requestStream = null;
            responseStream = null;
            Context = null;

            Closed?.Invoke(this, new GrpcConnectionEventArgs(this, ex));
        }

        
        public async Task ClosedAsync()
        {
            // Awaiting completes when the connection closes; if no handler was ever attached, the
            // connection closes at once instead of waiting.
            if (messageReceived == null)
                Close();

            await closeTaskSource.Task;
        }


        public void SendMessage(GroundLinkMessage message)
        {
            if(IsClosed)
                throw new OperationCanceledException(ErrorStrings.GroundLink_ConnectionClosed);
            
            lock (this)
            {
                // Wait blocks until the write completes, and the lock keeps concurrent senders
                // from overlapping writes on the response stream.
                responseStream.WriteAsync(message).Wait();
            }
        }
        
        // Handling of received messages
        private void StartNextMessageListener()
        {
            if (IsClosed)
                return;

            // ContinueWith runs for success, fault and cancellation alike; Close cancels the
            // token, which ends a pending read.
            newMessageTask = requestStream.MoveNext(cancellationSource.Token)
                    .ContinueWith(OnMoveNextRequestMessage);
        }

        
        private void OnMoveNextRequestMessage(Task<bool> nextMessageTask)
        {
            if (nextMessageTask.IsFaulted)
            {
                DebugHelper.WriteLine("GRPC: Next Message Faulted.");
                Close(nextMessageTask.Exception);
                
                return;
            }
            else if (nextMessageTask.IsCanceled)
            {
                DebugHelper.WriteLine("GRPC: Next Message Canceled.");
                Close(new OperationCanceledException());

                return;
            }
            else if (!nextMessageTask.Result)
            {
                DebugHelper.WriteLine("GRPC: Connection Closed.");
                Close();

                return;
            }

            // Current is read only after MoveNext reported true, and before the next read is
            // started.
            var msg = requestStream.Current;

            LastMessageReceived = DateTime.Now;
            messageReceived?.Invoke(this, new RemoteMessageReceivedEventArgs(msg));

            // The next read starts only after all handlers return; the channel's handler only
            // queues work on the thread pool, so it returns quickly.
            StartNextMessageListener();
        }
    }
}
