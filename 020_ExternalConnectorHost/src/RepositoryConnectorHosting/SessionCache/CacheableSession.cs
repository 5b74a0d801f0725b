using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache
{
	/// <summary>
	/// Represents a repository session that can be cached.
	/// </summary>
	/// <remarks>
	/// We cache the generation so that the session cache can detect when sessions belong to an older generation of connection and dispose them instead of returning to the cache.
	/// This happens when connections are restarted.
	/// </remarks>
	public class CacheableSession
	{
		public int Generation { get; }

		public RemoteRef<IRepositorySession> Session { get; }

		public CacheableSession(int generation, RemoteRef<IRepositorySession> sessionHandle)
		{
			Generation = generation;
			Session = sessionHandle;
		}
	}
}
