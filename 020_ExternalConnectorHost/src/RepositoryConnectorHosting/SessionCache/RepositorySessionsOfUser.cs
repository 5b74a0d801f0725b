/*
 * Pools one user's repository sessions per connection id, with each pool tagged by a generation
 * number. GetSession first checks that the caller is this cache's user and takes a pooled session
 * if there is one. Otherwise it authenticates, opens a session, reads the user data and may update
 * cached authentication or associate the vault login. Callers hand sessions back through
 * AddSessionToCache, which keeps a session only if its generation matches and the pool is under
 * the cap, and disposes it otherwise. InvalidateCachedSessions swaps in a pool one generation
 * higher and disposes the idle sessions. Sessions handed out before the swap are then disposed on
 * return instead of being reused.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache
{
	/// <summary>
	/// Session cache that keeps repository sessions opened for a user.
	/// </summary>
	public class RepositorySessionsOfUser
	{
		/// <summary>
		/// Cap on idle sessions kept per connection. A session returned when the pool already holds
		/// this many is disposed.
		/// </summary>
		const int MaxCachedInstancesPerConnection = 10;

		RepositoryConnectorHost host;

		EffectiveUser User { get; }

		/// <summary>
		/// The generation is fixed at construction, so invalidation replaces the whole SessionCache
		/// object instead of changing its number.
		/// </summary>
		public class SessionCache
		{
			public int Generation { get; private set; }
			public ConcurrentBag<CacheableSession> Sessions { get; } = new ConcurrentBag<CacheableSession>();

			public SessionCache(int generation)
			{
				Generation = generation;
			}
		}

		/// <summary>
		/// Keyed by connection id. Entries are created at generation 0 on first use and replaced,
		/// never mutated, by InvalidateCachedSessions.
		/// </summary>
		ConcurrentDictionary<string, SessionCache> sessionCaches = new ConcurrentDictionary<string, SessionCache>();

		public RepositorySessionsOfUser(EffectiveUser user, RepositoryConnectorHost host)
		{
			User = user;
			this.host = host;
		}

		/// <summary>
		/// When authentication gives no result, the error message is picked by the flags in order:
		/// anonymous, then data authentication, then general. With both force flags set, the
		/// anonymous message wins.
		/// </summary>
		public CacheableSession GetSession(EffectiveUser effectiveUser, CallContext ctx, ConnectionContext connection, CyviRel.Common.Types.ExtensionAuthenticationResponse earData, bool forceDataAuthentication, bool forceAnonymousAuthentication, ExplicitLogin explicitLogin, DenyUserInteraction denyUserInteraction)
		{
			var cache = GetSessionCacheForConnection(effectiveUser, ctx, connection.Id);

			CacheableSession session;

			// ConcurrentBag gives back any pooled session, in no set order.
			if (!cache.Sessions.TryTake(out session))
			{
				// The helper supplies the user configuration, and the lambda opens the
				// connection's repository with it.
				var authResult = AuthenticationHelper.ForUser(
					effectiveUser,
					ctx, connection.Id, earData,
					forceDataAuthentication, forceAnonymousAuthentication,
					explicitLogin,
					denyUserInteraction, connection.Handle, this.host,
					(userConfiguration) => { return connection.GetConnection().Open(userConfiguration); });

				if (authResult.Result == null && forceAnonymousAuthentication)
					throw new InvalidOperationException(ErrorStrings.UnableToConnectAsAnonymous, authResult.Exception);

				if (authResult.Result == null && forceDataAuthentication)
					throw new InvalidOperationException(ErrorStrings.UnableToConnectWithAuthenticationDetails, authResult.Exception);

				if (authResult.Result == null)
					throw new InvalidOperationException(ErrorStrings.FailedToCreateSession, authResult.Exception);

				var sessionLocal = RemoteRef.Wrap(authResult.Result);

				CyviRel.Extensibility.ExternalRepositories.UserData userData;
				// Uses the background call information, not ctx, to ask whether a shared account
				// is set for this connection.
				var isSharedAccountSet = this.host.ServerVaultDataAccess.IsExtensionAuthenticationSet(
					CallContext.Background.CallInformation,
					CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.SpecialUserTypeShared,
					connection.Id);

				var connectionDeclaration = connection.GetConnection().Declaration;

				CyviRel.Extensibility.ExternalRepositories.LoginGroupAssociation loginGroupAssociation = connectionDeclaration.AssociationOptions.LoginGroupAssociation;

				// Group replication support needs all three conditions: the session implements
				// IUserDataSource, the declaration enables GroupReplication, and a shared account
				// is set.
				bool hasGroupReplicationSupport = sessionLocal.Target is IUserDataSource && connectionDeclaration.AssociationOptions.GroupReplication && isSharedAccountSet;

				// Anonymous and Required cases require the memberships. 
				bool needsUserMemberships = loginGroupAssociation == CyviRel.Extensibility.ExternalRepositories.LoginGroupAssociation.Required || loginGroupAssociation == CyviRel.Extensibility.ExternalRepositories.LoginGroupAssociation.Anonymous && !hasGroupReplicationSupport;
				
				// Because && binds tighter than ||, memberships are requested always for Required
				// and, for Anonymous, only without group replication support. For example,
				// Anonymous with replication supported asks for user info alone.
				var request = (new CyviRel.Extensibility.Hosting.ExternalRepositories.HostUserDataRequest())
					.SetUserInfo(RequestPartUsage.Request)
					.SetGroupMemberships(needsUserMemberships ? RequestPartUsage.Request : RequestPartUsage.NoRequest);

				userData = RemoteCallControl.Extended(() => sessionLocal.Target.GetCurrentUserData(request));

				// For named user in any case, update the name
				if (effectiveUser.UserType == CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.SpecialUserTypeNone && authResult.UpdateAuthenticationDataToCache)
				{
					// Only named users (type None) whose authentication result asks for a cache
					// update get their repository user name stored with the updated response.
					var name = userData.UserInfo.UserName;
					ctx.AddOrUpdateExtensionAuthentication(effectiveUser.UserId, effectiveUser.UserType, connection.Id, name, authResult.UpdatedResponse);
				}

				// The session is tagged with the generation read at the start. If the cache is
				// invalidated meanwhile, AddSessionToCache sees a mismatch and disposes it.
				session = new CacheableSession(cache.Generation, sessionLocal);

				// Handle Interactive login (for named user)
				if (connectionDeclaration.AssociationOptions.LoginUserAssociation &&
					connectionDeclaration.AuthenticationMode == CyviRel.Extensibility.ExternalRepositories.ExtensionAuthenticationMode.AuthenticateLogins &&
					effectiveUser.UserType == CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.SpecialUserTypeNone
					)
				{
					// Association happens only for connections with login association in
					// AuthenticateLogins mode, and only for named users.
					var userSid = new CyviRel.Common.Types.RepositoryAclSubject
					{
						RepositoryDisplayName = connectionDeclaration.DisplayName,
						RepositoryName = connection.Id,
						RepositorySubjectId = userData.Identity.Id,
						RepositorySubjectName = userData.UserInfo.UserName,
						RepositorySubjectType = CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.SubjectTypeUser
					};

					// Stays null when memberships were not requested or not returned, and is
					// passed to AssociateUser that way.
					System.Collections.Generic.List<CyviRel.Common.Types.RepositoryAclSubject> groupSids = null;

					if (userData.Memberships != null && needsUserMemberships)
					{
						groupSids = userData.Memberships.UserGroups.Select((ug) =>
							new CyviRel.Common.Types.RepositoryAclSubject
							{
								RepositoryDisplayName = connectionDeclaration.DisplayName,
								RepositoryName = connection.Id,
								RepositorySubjectId = ug.Identity.Id,
								RepositorySubjectName = ug.Name,
								RepositorySubjectType = CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.SubjectTypeUserGroup
							}).ToList();
					}

					// We have authenticated an interactive login, associate the details.
					// Associates vault login account with the repository login account
					host.ServerVaultDataAccess.AssociateUser(ctx.CallInformation, connection.Id, userSid, groupSids);
				}
			}

			// The caller owns the returned session and gives it back through AddSessionToCache,
			// which pools or disposes it.
			return session;
		}

		/// <summary>
		/// Special user types match on type alone, while named users (type None) must also match on
		/// id. For example, an owner with named user id 5 and a caller with named user id 7 throws.
		/// Returns the connection's current pool, creating one at generation 0 if absent.
		/// </summary>
		public SessionCache GetSessionCacheForConnection(EffectiveUser effectiveUser, CallContext ctx, string connectionId)
		{
			if (effectiveUser.UserType != this.User.UserType
				|| effectiveUser.UserType == CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.SpecialUserTypeNone && effectiveUser.UserId != this.User.UserId)
			{
				throw new InvalidOperationException("Cannot take repository session from the cache of another user.");
			}

			return sessionCaches.GetOrAdd(connectionId, new SessionCache(0));
		}

		/// <summary>
		/// Returns a session to its pool or disposes it. It is disposed when the connection no
		/// longer exists, its generation is stale or the pool is full. A null session does nothing.
		/// </summary>
		public void AddSessionToCache(string connectionId, CacheableSession session)
		{
			StoredConnection sc = null;
			// No need to try adding if connection no longer exists
			if (host.TryGetConnection(connectionId, out sc))
			{
				SessionCache cache = sessionCaches.GetOrAdd(connectionId, new SessionCache(0));
				// Generation must match so that the cached session has been opened in the current gen
				// Max instances needs to be controlled so that the cache size does not grow too large
				if (session != null && cache.Generation == session.Generation && cache.Sessions.Count < MaxCachedInstancesPerConnection)
				{
					cache.Sessions.Add(session);
					// Clearing the local keeps the dispose below from touching a session that now
					// lives in the pool.
					session = null;
				}
			}

			(session?.Session as IDisposable)?.Dispose();
		}

		/// <summary>
		/// Counts idle pooled sessions only, and returns 0 for a connection that has no pool yet.
		/// </summary>
		public int GetSessionCount(string connectionId)
		{
			SessionCache sessionEntry = null;
			if(sessionCaches.TryGetValue(connectionId, out sessionEntry))
			{
				return sessionEntry.Sessions.Count;
			}
			return 0;
		}

		/// <summary>
		/// Does nothing for a connection that has no pool. Otherwise it moves the connection to the
		/// next generation and disposes the old pool's idle sessions.
		/// </summary>
		public void InvalidateCachedSessions(string connectionId)
		{
			// Lock here is done so that returns working from async threads without cancel.
			lock (sessionCaches)
			{
				SessionCache entry = null;

				if (!sessionCaches.TryGetValue(connectionId, out entry))
				{
					// No settings.
					return;
				}

				SessionCache newEntry = new SessionCache(entry.Generation + 1);
				// Try to atomically update the cached sessions
				// In case anything else than the lock above messes with the value,
				// this could throw
				if(!sessionCaches.TryUpdate(connectionId, newEntry, entry))
				{
					throw new ApplicationException("Session cache update failed for connection " + connectionId + ".");
				}

				// Discard all invalid generation session objects.
				CacheableSession session;
				// Drains the old bag, which is no longer reachable through the dictionary, so
				// later returns go to the new pool and are judged by its generation.
				while (entry.Sessions.TryTake(out session))
				{
					(session.Session as IDisposable)?.Dispose();
				}
			}
		}
    }
}
