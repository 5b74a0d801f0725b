/*
 * Read-only lookup of stored connections by id, passed straight through to a wrapped connection
 * cache.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class ConnectionCacheProbe
	{
		ConnectionCache cache;

		/// <summary>
		/// Only code in this assembly can create a probe.
		/// </summary>
		internal ConnectionCacheProbe(ConnectionCache cache)
		{
			this.cache = cache;
		}

		public bool TryGetConnection(string connectionId, out StoredConnection connection)
		{
			return this.cache.TryGetConnection(connectionId, out connection);
		}
	}
}
