/*
 * Carries the id and error of a failed connection operation, plus a flag saying whether the error
 * looks externally transient.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	using System;

	using CyviRel.Extensibility.ExternalRepositories.Exceptions;

	public class ConnectionOperationFailedEventArgs : EventArgs
	{
		public string ConnectionId { get; private set; }

		public Exception Exception { get; private set; }

		/// <summary>
		/// Derived only from ErrorHelper's transient-error check, so true means a possible timeout,
		/// not a confirmed one.
		/// </summary>
		public bool MaybeTimeout { get; private set; }

		public ConnectionOperationFailedEventArgs(string connectionId, ConnectorException connectorError)
		{
			this.ConnectionId = connectionId;
			this.Exception = connectorError;
			this.MaybeTimeout = ErrorHelper.IsLikelyExternallyTransientError(connectorError);
		}

		/// <summary>
		/// Same as the connector overload, but for any exception type.
		/// </summary>
		public ConnectionOperationFailedEventArgs(string connectionId, Exception error)
		{
			this.ConnectionId = connectionId;
			this.Exception = error;
			this.MaybeTimeout = ErrorHelper.IsLikelyExternallyTransientError(error);
		}
	}
}
