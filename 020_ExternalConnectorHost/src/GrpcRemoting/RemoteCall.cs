using System;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// Wrapper for any remote call.
	/// Handles any timeout, cancellation and other error conditions in a generic way.
	/// </summary>
	public class RemoteCall
	{
		/// <summary>
		/// Gets the request message id.
		/// </summary>
		public string Id => requestData.RequestId;

		/// <summary>
		/// Has the request message been sent.
		/// </summary>
		public bool IsInvoked => Sent != default(DateTime);

		/// <summary>
		/// Has the call been completed or has it failed for some reason, timeout etc.
		/// </summary>
		public bool IsFinished => Task.IsCompleted;

		/// <summary>
		/// Has the call been completed successfully i.e., a response received within the required time.
		/// </summary>
		public bool CompletedSuccessfully => Task.Status == TaskStatus.RanToCompletion;

		/// <summary>
		/// Did the call fail due to some error, exception.
		/// </summary>
		public bool IsFaulted => Task.IsFaulted;

		/// <summary>
		/// Was the call canceled.
		/// </summary>
		public bool IsCanceled => IsFaulted && Exception is OperationCanceledException;

		/// <summary>
		/// Did the call fail due to timeout exception.
		/// </summary>
		public bool IsTimedOut => IsFaulted && Exception is TimeoutException;

		/// <summary>
		/// Gets the exception if the call failed.
		/// </summary>
		/// <remarks>
		/// If the call failed due to some runtime exception in the service method on the remote side,
		/// this will return the inner exception thrown by the remote service methode rather than
		/// the more generic remoting exception wrapper. i.e., you should get the "main" exception
		/// instead of remoting wrapper exceptions.
		/// </remarks>
		public Exception Exception => IsFaulted ? Task.Exception.InnerExceptions[0] : null;

		/// <summary>
		/// Timestamp when the call was invoked i.e., request message sent.
		/// </summary>
		public DateTime Sent { get; private set; }

		/// <summary>
		/// Timestamp when the call was finished and we got back a response or when it failed for some reason.
		/// </summary>
		public DateTime Finished { get; private set; }

		/// <summary>
		/// Gets the duration of the call. If still in progress, returns the time from the start of the call to now'ish.
		/// </summary>
		public TimeSpan Duration => Finished != default(DateTime) ? Finished - Sent : DateTime.Now - Sent;

		/// <summary>
		/// Timeout in milliseconds.
		/// </summary>
		public int TimeoutMs { get; private set; }

		/// <summary>
		/// Gets the task corresponding to the call.
		/// 
		/// Tip: if you wait forever workes, o if you only want to wait for the response and
		/// handle timeout conditions in a appropriate maner
		///
		///	try {
		/// .Task.WaitWithTimeout(TimespanInMilliseconds)
		/// }
		/// catch (Exception ex) {
		///		// Call task timed out OR some call processing/delivery related exception occurred.
		/// }
		///
		/// THIS APPROACH UNWRAPS TIMEOUT AND OTHER ERROR CONDITIONS FROM THE TASK.
		///
		/// If you want to do your own thing, you can use all pertinent exaception and
		/// status properties to dow your managenment on your own as usual with the task.
		/// </summary>
		public Task<RemotingMessageData> Task => completionSource.Task;

		/// <summary>
		/// Gets the Id of the remote connection the request is send to i.e., the connection id of the external connector on the web server.
		/// 
		/// Empty string for the "server connection" i.e, the server watchdog.
		/// </summary>
		public string ConnectionId => requestData.ConnectionId;

		/// <summary>
		/// Is this an Asynchronous call i.e., a request to call a method asynchronously.
		/// </summary>
		public bool IsAsync => requestData.IsAsync;

		/// <summary>
		/// Name of the remote method call.
		/// </summary>
		public string MethodName => requestData.MethodName;

		private TaskCompletionSource<RemotingMessageData> completionSource = new TaskCompletionSource<RemotingMessageData>();
		private RemotingMessageData requestData;
		private Timer timeoutTimer;
		private int callingThread;
		private readonly GroundLinkLogger logger;

		/// <summary>
		/// Construct a Remote Call.
		/// </summary>
		/// <param name="request">Message to send as a request.</param>
		public RemoteCall(RemotingMessageData request, GroundLinkLogger logger = null)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			if (request.Type != RemotingMessageType.Request)
				throw new ArgumentException("Not a request message.", "request");

			if (string.IsNullOrEmpty(request.RequestId))
				throw new ArgumentException("No request id.", "request");

			if (string.IsNullOrEmpty(request.Uri))
				throw new ArgumentException("No request uri.", "request");

			requestData = request;
			this.logger = logger;
		}

		/// <summary>
		/// Invoke the call over the gRPC channel: send the message and wait for the response.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="timeout">
		/// Remote call timeout in milliseconds.
		/// 
		/// -1 will let the task wait forever. 
		/// 
		/// Use something that is long enough to process a long running "normal operation", but something
		/// that prevents ending up "hanging" if the remote side cannot respond for some unexcepted reason, or
		/// fails in some nasty way to send a response for some (unexpected rare corner case) reason.
		/// 
		/// A blocking external condition may "hang" the object model until the "watchdog timeout" occurs.
		/// "Watchdog timeouts" in this case are such things as WebDAV timeout and simila due to non-responsive
		/// object model at the time.
		/// </param>
		public Task<RemotingMessageData> InvokeAsync(GroundLinkMessageSender sender, int timeout = -1, bool isAsync = false)
		{
			if (IsInvoked)
				throw new InvalidOperationException("Call already made.");

			Sent = DateTime.Now;
			callingThread = Thread.CurrentThread.ManagedThreadId;
			TimeoutMs = timeout;

			DateTime? deadline = null;
			if (timeout > -1)
			{
				deadline = DateTime.Now.AddMilliseconds(timeout); // Local deadline kept only on our side.
				requestData.Timeout = TimeSpan.FromMilliseconds(timeout); // External deadline for the sender of the response to worry about.
			}

			if (logger != null)
				logger.TraceVerbose(
					GroundLinkTraceCategory.RemoteCall,
					"Calling{0}: {1}, Timeout: {2} ms, Request: {3}, Thread: {4}",
					new[]
					{
						IsAsync ? " Async" : "",
						MethodName,
						timeout.ToString(),
						Id,
						callingThread.ToString()
					});

			try
			{
				ScheduleTimeout();
				sender.SendMessage(requestData, deadline);
			}
			catch (Exception ex)
			{
				Fail(ex);
				throw;
			}

			return Task;
		}

		/// <summary>
		/// Cancel the call by declaring the task to be faulted with OperationCanceledException.
		/// </summary>
		/// <remarks>
		/// Do NOT call this if the call is already finished/completed i.e., check IsFinished before calling.
		/// </remarks>
		public void Cancel()
		{
			var cancelEx = new OperationCanceledException(ErrorStrings.GroundLink_RemoteCallCanceled);

			if (completionSource.TrySetException(cancelEx))
				SetFinished();
		}

		/// <summary>
		/// Manage response received form the remote end.
		/// If this is an error response, mark faulted with error message wrapped in a regular Exception.
		/// 
		/// Intentios: any chance to get the exception thrown on the remote side propagated to the caller without
		/// loosing the original error, but also keeping all crisp and to the point.
		/// </summary>
		/// <param name="response">Response for this remote call.</param>
		public void ResponseReceived(RemotingMessageData response)
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (response.Type != RemotingMessageType.Response)
				throw new ArgumentException("Not a response message.", "response");

			if (response.RequestId != requestData.RequestId)
				throw new ArgumentException("Response is not for the pending request.", "response");

			// Response message may indicate a failure to the request.
			if (response.IsErrorMessage)
			{
				Fail(new Exception(response.Error));
				return;
			}

			if (completionSource.TrySetResult(response))
				SetFinished();
		}

		/// <summary>
		/// Schedule a timeout timer if this remote call has timeout.
		/// </summary>
		private void ScheduleTimeout()
		{
			if (TimeoutMs < 0) // Timeout disabled i.e., wait forever.
				return;

			if (TimeoutMs == 0) // Immediate timeout.
			{
				OnTimeout();
				return;
			}

			timeoutTimer = new Timer(state => OnTimeout(), null, TimeoutMs, Timeout.Infinite);
		}

		/// <summary>
		/// Mark call failed...
		/// </summary>
		/// <param name="ex"></param>
		public void Fail(Exception ex)
		{
			if (completionSource.TrySetException(ex))
				SetFinished();
		}

		/// <summary>
		/// Mark call to have timed out.
		/// </summary>
		private void OnTimeout()
		{
			var timeOutEx = new TimeoutException(String.Format(ErrorStrings.GroundLink_RemoteCallTimedOut, MethodName, TimeoutMs));

			if (completionSource.TrySetException(timeOutEx))
				SetFinished();
		}

		/// <summary>
		/// Finalise all internal book keeping once the task has finished regardless of completion mode.
		/// </summary>
		private void SetFinished()
		{
			Finished = DateTime.Now;

			timeoutTimer?.Change(Timeout.Infinite, Timeout.Infinite);
			timeoutTimer?.Dispose();

			if (logger != null)
			{
				var lable = "Returned";

				if (IsCanceled)
					lable = "Canceled";
				else if (IsFaulted)
					lable = Exception is TimeoutException ? "Timed Out" : "Failed";

				logger.TraceVerbose(
					GroundLinkTraceCategory.RemoteCall,
					"{0}{1}: {2} in {3} ms, Request: {4}, Thread: {5} ",
					new[]
					{
						lable,
						IsAsync ? " Async" : "",
						MethodName,
						Duration.TotalMilliseconds.ToString(),
						Id,
						callingThread.ToString()
					});
			}
		}

		/// <summary>
		/// Throws appropriate exception if this remote call has failed.
		/// </summary>
		public void ThrowIfFaulted()
		{
			if (!IsFaulted)
				return;

			if (IsTimedOut || IsCanceled)
				throw Exception;

			throw new Exception(ErrorStrings.GroundLink_RemoteCallFailed, Exception);
		}
	}
}
