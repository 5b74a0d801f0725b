/*
 * Forwards HasSessionForUser to the wrapped RepositorySessionCache's HasSessionContext, passing
 * the same call context and connection id through unchanged.
 */
namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache
{
	public class SessionCacheProbe
	{
		RepositorySessionCache sessionCache;

		internal SessionCacheProbe(RepositorySessionCache cacheToProbe)
		{
			sessionCache = cacheToProbe;
		}

		public bool HasSessionForUser(CallContext ctx, string connectionId)
		{
			return sessionCache.HasSessionContext(ctx, connectionId);
		}
	}
}
