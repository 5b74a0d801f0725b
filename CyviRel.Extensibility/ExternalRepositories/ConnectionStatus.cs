using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whether a repository connection is in use, and why not.
	/// </summary>
	[Serializable]
	public class ConnectionStatus
	{
		private ConnectionStatus(string connectionId, ConnectionState state, string reason)
		{
			this.ConnectionId = connectionId;
			this.State = state;
			this.Reason = reason;
		}

		public string ConnectionId { get; }

		public ConnectionState State { get; }

		public string Reason { get; }

		public static ConnectionStatus CreateEnabled(string connectionId)
		{
			return new ConnectionStatus(connectionId, ConnectionState.Connected, null);
		}

		public static ConnectionStatus CreateDisabled(string connectionId, ConnectionState state)
		{
			return new ConnectionStatus(connectionId, state, null);
		}

		public static ConnectionStatus CreateDisabledWithReason(string connectionId, ConnectionState state, string reason)
		{
			return new ConnectionStatus(connectionId, state, reason);
		}
	}
}
