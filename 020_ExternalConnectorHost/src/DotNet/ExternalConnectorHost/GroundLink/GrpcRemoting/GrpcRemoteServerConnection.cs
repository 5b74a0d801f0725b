/*
 * Wraps the client side of a two-way gRPC ground-link stream. The constructor opens the call with
 * request headers, and once the server's response headers arrive it records them and the maximum
 * message size. Adding the first MessageReceived handler starts a read chain: each finished read
 * raises the event and then schedules the next read. Removing the last handler closes the
 * connection. Close cancels the shared token source, which IsClosed also reads, then disposes the
 * call and raises Closed once. A reader-writer lock guards the call object against a concurrent
 * close, and a separate lock lets only one write run at a time.
 */
using Grpc.Core;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public class GrpcRemoteServerConnection
		: MarshalByRefObject,
			IGrpcRemotingConnection
	{
		/// <summary>
		/// Close sets this to null, so every later access first checks IsClosed under stateLock;
		/// Close cancels before it clears this field, inside the same write lock.
		/// </summary>
		AsyncDuplexStreamingCall<GroundLinkMessage, GroundLinkMessage> connection;
		/// <summary>
		/// Recursion is enabled because the remove accessor calls Close while it already holds the
		/// write lock, and Close enters that lock again.
		/// </summary>
		private readonly ReaderWriterLockSlim stateLock
			= new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		/// <summary>
		/// Held for the whole write, including its wait, so only one WriteAsync is ever pending on
		/// the request stream.
		/// </summary>
		private readonly object writeLock
			= new object();
		/// <summary>
		/// Cancelling this is the only closed state: IsClosed reads it, and the same token aborts
		/// the call, a pending read and a pending write wait.
		/// </summary>
		private readonly CancellationTokenSource cancellationSource
			= new CancellationTokenSource();

		public event EventHandler<GrpcConnectionEventArgs> Closed;
		private EventHandler<RemoteMessageReceivedEventArgs> messageReceived;
		public event EventHandler<RemoteMessageReceivedEventArgs> MessageReceived
		{
			add
			{
				this.stateLock.EnterWriteLock();
				try
				{
					if (IsClosed) throw new ObjectDisposedException(this.ToString());
					this.messageReceived += value;

					// Start listening for messages when the first listener is attached.
					if (this.messageReceived != null && !this.messageListenerStarted)
					{
						StartNextMessageListener();
						this.messageListenerStarted = true;
					}
				}
				finally
				{
					this.stateLock.ExitWriteLock();
				}
			}
			remove
			{
				this.stateLock.EnterWriteLock();
				try
				{
					this.messageReceived -= value;

					// Nobody listens anymore, close the connection.
					if (this.messageReceived == null)
						Close();
				}
				finally
				{
					this.stateLock.ExitWriteLock();
				}
			}
		}
		/// <summary>
		/// After the last handler is removed the connection closes, and a later add then throws, so
		/// the read chain is never started a second time.
		/// </summary>
		private bool messageListenerStarted = false;

		public string Id { get; set; }
		public bool IsClosed { get { return cancellationSource.IsCancellationRequested; } }

		/// <summary>
		/// Stays -1 until the response headers have arrived and been parsed by the continuation
		/// below.
		/// </summary>
		public int MaxMessageSize { get; protected set; } = -1;
		public DateTime LastMessageReceived { get; private set; }
		public IReadOnlyDictionary<string, string> Headers { get; protected set; }

		#region IRemoteServerConnection
		public GrpcRemoteServerConnection(IRPCGroundLink.IRPCGroundLinkClient client, Dictionary<string, string> requestHeaders = null)
		{
			if (client == null) throw new ArgumentNullException("client");
			Metadata headers = new Metadata();
			if (requestHeaders != null)
			{
				foreach (var kvp in requestHeaders)
				{
					// A key that is not ASCII throws instead of being encoded.
					if (!IsAscii(kvp.Key))
						throw new Exception(string.Format(ErrorStrings.GroundLink_HeaderKeyNonAscii, kvp.Key));

					// The raw value is always sent; a value that is not ASCII also gets a second
					// entry under key plus "-pct" holding the percent-escaped form, e.g. key
					// "user" with value "é" also sends "user-pct: %C3%A9".
					headers.Add(new Metadata.Entry(kvp.Key, kvp.Value));
					if (!IsAscii(kvp.Value))
					{
						// Encode non ascii values as escaped data. ASP.NET will automatically unescape. No native .net core unescape method that decodes to utf-8.
						headers.Add(new Metadata.Entry($"{kvp.Key}-pct", Uri.EscapeDataString(kvp.Value) ));
					}
				}
			}

			connection = client.OpenGroundLinkChannel(headers, cancellationToken: this.cancellationSource.Token);

			// Runs asynchronously, so Headers stays null and MaxMessageSize stays -1 for a while
			// after construction.
			connection.ResponseHeadersAsync.ContinueWith((t) =>
			{
				Headers = CustomHeaders.MetadataToDictionary(t.Result);
				this.MaxMessageSize = CustomHeaders.GetMaxMessageSize(Headers);
			});
		}

		public void Close(Exception ex = null)
		{
			this.stateLock.EnterWriteLock();
			try
			{
				if (IsClosed)
					return; // Already self closed, don't trigger closing actions again.

				// Cancelling first makes IsClosed true before the call is disposed, so a pending
				// MoveNext or write wait sees the cancellation.
				cancellationSource.Cancel();
				this.connection.Dispose();
				this.connection = null;
			}
			finally
			{
				this.stateLock.ExitWriteLock();
			}

			// Raised outside the lock so handlers can call back into this object; a second Close
			// returns early and never reaches this point.
			this.Closed?.Invoke(this, new GrpcConnectionEventArgs(this, ex));
		}

		public void SendMessage(GroundLinkMessage message)
		{
			// Only one write stream allowed at a time.
			lock(this.writeLock)
			{
				Task writeAsync;
				// The read lock only covers starting the write against a concurrent Close; the
				// wait runs after the lock is released, so a slow write does not block Close.
				this.stateLock.EnterReadLock();
				try
				{
					if (IsClosed) throw new ObjectDisposedException(this.ToString());
					writeAsync = this.connection.RequestStream.WriteAsync(message);
				}
				finally
				{
					this.stateLock.ExitReadLock();
				}
				// Throws OperationCanceledException if the connection is closed during the wait.
				writeAsync.Wait(cancellationSource.Token);
			}
		}
		#endregion

		private void StartNextMessageListener()
		{
			this.stateLock.EnterReadLock();
			try
			{
				if (IsClosed) return; // Connection is closed

				// Each read is chained as a continuation, not run in a loop, so exactly one
				// MoveNext is outstanding at a time.
				connection.ResponseStream.MoveNext(cancellationSource.Token).ContinueWith(OnMoveNextRequestMessage);
			}
			finally
			{
				this.stateLock.ExitReadLock();
			}
		}

		/// <summary>
		/// A fault, a cancellation or the end of the stream (MoveNext returning false) closes the
		/// connection; only a fault passes its exception on to Closed.
		/// </summary>
		private void OnMoveNextRequestMessage(Task<bool> nextMessageTask)
		{
			if (nextMessageTask.IsFaulted)
			{
				DebugHelper.WriteLine("GRPC: Next Message Faulted.");
				Close(nextMessageTask.Exception);
				return;
			}
			if (nextMessageTask.IsCanceled)
			{
				DebugHelper.WriteLine("GRPC: Connection closed.");
				Close();
				return;
			}
			if (!nextMessageTask.Result)
			{
				DebugHelper.WriteLine("GRPC: No result.");
				Close();
				return;
			}

			GroundLinkMessage msg;
			stateLock.EnterReadLock();
			try
			{
				if (IsClosed) return; // Connection is closed

				msg = this.connection.ResponseStream.Current;
			}
			finally
			{
				this.stateLock.ExitReadLock();
			}

			// Handlers run on the continuation thread before the next read is started, so a slow
			// handler delays receiving the next message.
			this.LastMessageReceived = DateTime.Now;
			this.messageReceived?.Invoke(this, new RemoteMessageReceivedEventArgs(msg));
			StartNextMessageListener();
		}

		/// <summary>
		/// True only when the UTF-8 byte count equals the character count: "abc" gives 3 and 3,
		/// while "é" gives 2 bytes for 1 character.
		/// </summary>
		private bool IsAscii(string s)
		{
			return System.Text.Encoding.UTF8.GetByteCount(s) == s.Length;
		}
	}
}
