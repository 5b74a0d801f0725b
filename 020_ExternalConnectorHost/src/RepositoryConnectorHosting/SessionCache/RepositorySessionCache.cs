using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Collections.Concurrent;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache
{
	/// <summary>
	/// Session cache that keeps repository sessions opened per user.
	/// </summary>
	public class RepositorySessionCache
	{
		public RepositoryConnectorHost Host { get; }

		// Collection of sessions of the same user.
		// Make readonly to keep instance consistent.
		readonly ConcurrentDictionary<EffectiveUser, RepositorySessionsOfUser> repositorySessionsByUser = new ConcurrentDictionary<EffectiveUser, RepositorySessionsOfUser>();

		internal RepositorySessionCache(RepositoryConnectorHost host)
		{
			Host = host;
			Host.Events.ConnectionStatusChanged += HandleConnectionStatusUpdate;
		}

		/// <summary>
		/// Gets a new or a cached repository session.
		/// </summary>
		/// <remarks>
		/// Each call of this method must be followed by a call of <see cref="ReturnSessionToCache"/> unless an exception is caught.
		/// </remarks>
		/// <param name="user"></param>
		/// <param name="ctx"></param>
		/// <param name="connection"></param>
		/// <param name="earData"></param>
		/// <param name="forceDataAuthentication"></param>
		/// <param name="forceAnonymousAuthentication"></param>
		/// <param name="explicitLogin"></param>
		/// <param name="denyUserInteraction"></param>
		/// <returns></returns>
		public CacheableSession GetSession(
			EffectiveUser user,
			CallContext ctx, ConnectionContext connection,
			CyviRel.Common.Types.ExtensionAuthenticationResponse earData,
			bool forceDataAuthentication,
			bool forceAnonymousAuthentication,
			ExplicitLogin explicitLogin,
			DenyUserInteraction denyUserInteraction)
		{
			return GetSessionsOfUser(user).GetSession(user, ctx, connection, earData, forceDataAuthentication, forceAnonymousAuthentication, explicitLogin, denyUserInteraction);
		}

		/// <summary>
		/// Return cachable session to cache.
		/// </summary>
		/// <param name="user">User that obtained the session via <see cref="GetSession"/>.</param>
		/// <param name="connectionId">Connection ID that used to obtain the session via <see cref="GetSession"/>.</param>
		/// <param name="session">The session that was obtained with <see cref="GetSession"/>. May be null and it <b>must not</b> be disposed.</param>
		public void ReturnSessionToCache(EffectiveUser user, string connectionId, CacheableSession session)
		{
			GetSessionsOfUser(user).AddSessionToCache(connectionId, session);
		}

		internal bool TryRemoveSessionsOfUser(EffectiveUser user, out RepositorySessionsOfUser sessionsOfUser)
		{
			return repositorySessionsByUser.TryRemove(user, out sessionsOfUser);
		}
		internal bool TryRestoreSessionsOfUser(EffectiveUser user, RepositorySessionsOfUser sessionsOfUser)
		{
			return repositorySessionsByUser.TryAdd(user, sessionsOfUser);
		}

		/// <summary>
		/// Checks if the <see cref="RepositorySessionCache"/> has cached session for given user. This is used to find properties/feature of <see cref="ConnectionContext"/> without resolving a session.
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public bool HasSessionContext(CallContext ctx, string connectionId)
		{
			StoredConnection sc = null;
			EffectiveUser user = null;
			try
			{
				// Use false for `updateConnectionLastUsed` to not update connection last used time.
				sc = Host.GetConnection(connectionId, false);
				if (sc == null)
				{
					return false;
				}
				user = AuthenticationHelper.ResolveEffectiveUser(ctx, connectionId, sc.ConnectionHandle, out var canUpdateTimeout);
				RepositorySessionsOfUser sessionsOfUser = null;
				if (repositorySessionsByUser.TryGetValue(user, out sessionsOfUser))
				{
					return sessionsOfUser.GetSessionCount(connectionId) > 0;
				}
				else
				{
					return false;
				}
			}
			catch(ConnectorException cex)
			{
				if(AuthenticationHelper.CanRemoveInvalidCredentials(user, cex))
				{
					AuthenticationHelper.RemoveInvalidCredentials(ctx, user, connectionId, sc?.ConnectionHandle, Host);
				}
				throw;
			}
		}

		private void InvalidateCachedSessions(string connectionId)
		{
			foreach (var kvp in repositorySessionsByUser)
			{
				kvp.Value.InvalidateCachedSessions(connectionId);
			}
		}

		RepositorySessionsOfUser GetSessionsOfUser(EffectiveUser user)
		{
			return repositorySessionsByUser.GetOrAdd(user, (identity) =>
			{
				return new RepositorySessionsOfUser(identity, Host);
			});
		}

		private void HandleConnectionStatusUpdate(object source, ConnectionStatusEventArgs args)
		{
			var reason = args.Reason;
			switch (reason)
			{
				case ConnectionStatusEventArgs.StatusChange.ConfigurationUpdated:
				case ConnectionStatusEventArgs.StatusChange.Invalidated:
					InvalidateCachedSessions(args.ConnectionId);
					break;
				default:
					throw new NotImplementedException($"Reason: {args.Reason}");
			}
		}
	}
}
