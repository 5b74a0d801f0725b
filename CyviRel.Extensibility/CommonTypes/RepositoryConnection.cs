using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A repository connection as the server lists it.
	/// </summary>
	[Serializable]
	public class RepositoryConnection
	{
		public string Id { get; set; }

		public RepositoryConnectionStatus Status { get; set; }

		/// <summary>
		/// True if the connection has credentials for background work (indexing).
		/// </summary>
		public bool HasBackgroundUser { get; set; }

		public static RepositoryConnection CreateActive(string id, bool hasBackgroundUser)
		{
			return new RepositoryConnection { Id = id, Status = RepositoryConnectionStatus.Connected, HasBackgroundUser = hasBackgroundUser };
		}

		public static RepositoryConnection CreateDisabled(string id)
		{
			return new RepositoryConnection { Id = id, Status = RepositoryConnectionStatus.NotConnected };
		}
	}
}
