namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	using System;

	/// <summary>
	/// Event arguments for global connection changes.
	/// </summary>
	public class ConnectionStatusEventArgs : EventArgs
	{
		/// <summary>
		/// Identifier of the connection which status changed.
		/// </summary>
		public string ConnectionId { get; private set; }

		/// <summary>
		/// Reason for the connection status changed.
		/// </summary>
		public StatusChange Reason { get; private set; }

		/// <summary>
		/// Constructs a new status changed instance
		/// </summary>
		/// <param name="connectionId">Identifier for the status being changed</param>
		/// <param name="statusChange">Reason for the connection status change</param>
		public ConnectionStatusEventArgs(string connectionId, ConnectionStatusEventArgs.StatusChange statusChange)
		{
			this.ConnectionId = connectionId;
			this.Reason = statusChange;
		}

		/// <summary>
		/// Reasons for the connection status change.
		/// </summary>
		public enum StatusChange
		{
			/// <summary>
			/// Connection configuration updated.
			/// </summary>
			ConfigurationUpdated,

			/// <summary>
			/// Connection closed, for example, due to service closed or connection removed.
			/// </summary>
			Invalidated,

			/// <summary>
			/// The connection operations started to timeout due to network issues or timeouts.
			/// </summary>
			TimedOut
		}
	}
}
