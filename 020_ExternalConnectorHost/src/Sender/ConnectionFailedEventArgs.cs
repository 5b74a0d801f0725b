using System;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// Event args for failed connection events.
	/// </summary>
	public class ConnectionFailedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the exception that caused the failure.
		/// </summary>
		public Exception Exception { get; private set; }


		public ConnectionFailedEventArgs(Exception exception)
		{
			Exception = exception;
		}
	}
}
