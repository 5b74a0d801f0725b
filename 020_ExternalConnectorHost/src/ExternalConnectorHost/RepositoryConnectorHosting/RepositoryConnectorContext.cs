/*
 * Binds one effective user to a cached repository session on one connection, together with the
 * connection's declaration, connection info, object filter and host services that the fetch code
 * reads. Contexts are built from the session cache through CreateContext, by draining a user's
 * cached sessions, from an existing context for another call context such as the permissions one,
 * or by Detach. Close hands the session back to the cache unless the context was detached. Dispose
 * disposes the session on a background task.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public sealed class RepositoryConnectorContext : IDisposable
    {
        ConnectionContext ConnectionContext { get; set; }

        RepositorySessionCache Cache { get; set; }

        CacheableSession CacheableSession { get; set; }

        EffectiveUser SessionUser { get; set; }

        /// <summary>
        /// Becomes null once Close has cleared the cacheable session, so any later use sees null.
        /// </summary>
        public IRepositorySession Session { get { return CacheableSession?.Session?.Target; } }

        public bool IsDetached { get; set; }

        /// <summary>
        /// Hints whether the user can see all objects (and all their versions).
        /// Note: metadata structure objects may or may not be visible, as the visibility
        /// of a class may depend on an individual object and thus class visibility is not sufficient.
        /// </summary>
        public bool CanUserSeeAllObjects { get; private set; }

        /// <summary>
        /// Hints whether it makes sense to create a context for fetching
        /// permissions, or whether we can diredtly fetch the permissions from within
        /// the user session.
        /// </summary>
        public bool UseDedicatedContextForPermissions { get; private set; }

        public ObjectFilter ObjectFilter { get; private set; }

        public RepositoryConnectorHost Host { get { return Cache.Host; } }

        public static RepositoryConnectorContext CreateContext(
            EffectiveUser effectiveUser,
            CallContext ctx,
            ConnectionContext connection,
            RepositorySessionCache sessionCache,
            IServerVaultDataAccess serverAccess,
            INativeConverter nativeConverter,
            ExtensionAuthenticationResponse earData,
            bool forceDataAuthentication,
            bool forceAnonymousAuthentication,
            ExplicitLogin explicitLogin,
            DenyUserInteraction denyUserInteraction)
        {
            // The cache resolves or creates the session before the context exists, and the
            // constructor rejects a null session.
            var session = sessionCache.GetSession(effectiveUser, ctx, connection, earData, forceDataAuthentication, forceAnonymousAuthentication, explicitLogin, denyUserInteraction);

            // Whether the call comes from a background user becomes the hint that the user can see
            // all objects.
            return new RepositoryConnectorContext(connection, effectiveUser, session, sessionCache, serverAccess, nativeConverter, ctx.IsBackgroundUser(), ctx.CallInformation.ClientCapabilities);
        }

        public static IList<RepositoryConnectorContext> GetAllExistingContextsByUser(
            EffectiveUser effectiveUser,
            CallContext ctx,
            ConnectionContext connection,
            RepositorySessionsOfUser sessions,
            RepositorySessionCache sessionCache,
            IServerVaultDataAccess serverAccess,
            INativeConverter nativeConverter)
        {
            // The loop drains the per-connection bag and wraps each taken session in its own
            // context. A failed TryTake is retried while the count stays above zero, so the bag is
            // empty afterwards.
            var sessionsInCache = sessions.GetSessionCacheForConnection(effectiveUser, ctx, connection.Id);

            var returnContexts = new List<RepositoryConnectorContext>();

            while (sessionsInCache.Sessions.Count > 0)
            {
                CacheableSession session;
                if (sessionsInCache.Sessions.TryTake(out session))
                {
                    returnContexts.Add(new RepositoryConnectorContext(connection, effectiveUser, session, sessionCache,
                        serverAccess, nativeConverter, ctx.IsBackgroundUser(), ctx.CallInformation.ClientCapabilities));
                }
            }
            return returnContexts;
        }

        private RepositoryConnectorContext(
            ConnectionContext connection,
            EffectiveUser sessionUser,
            CacheableSession session,
            RepositorySessionCache providers,
            IServerVaultDataAccess serverAccess,
            INativeConverter nativeConverter,
            bool canUserSeeAllObjects,
            ClientCapabilities clientCapabilities)
        {
            if (session == null) throw new ArgumentNullException("session");
            
            ConnectionContext = connection;
            Cache = providers;
            // ConnectionContext must be assigned before this line, because Connection reads its
            // handle to get the connection info.
            ConnectionInfo = Connection.Target.GetConnectionInfo();
            SessionUser = sessionUser;
            CacheableSession = session;
            ServerAccess = serverAccess;
            CanUserSeeAllObjects = canUserSeeAllObjects;
            NativeConverter = nativeConverter;
            // A separate permissions session is used only when no account on this connection can
            // fetch all permissions.
            UseDedicatedContextForPermissions = !ConnectionInfo.AccountCapabilities.AnyAccountCanFetchAllPermissions;
            ClientCapabilities = clientCapabilities;

            Declaration = RemoteRef.Wrap(Connection.Target.Declaration);
            MappedDeclaration = new MappedRepositoryConnectorDeclaration(Declaration);

            // Built last because it needs both the declaration and the connection info.
            ObjectFilter = new ObjectFilter(connection.Id, Declaration, ConnectionInfo);
        }

        public IServerVaultDataAccess ServerAccess { get; private set; }
        public INativeConverter NativeConverter { get; private set; }
        public RemoteRef<RepositoryConnectorDeclaration> Declaration { get; private set; }
        public MappedRepositoryConnectorDeclaration MappedDeclaration { get; private set; }
        public RemoteRef<IRepositoryConnection> Connection
        {
            get { return ConnectionContext.Handle; }
        }
        public ConnectionInfo ConnectionInfo { get; private set; }
        public string ConnectionId
        {
            get { return ConnectionContext.Id; }
        }

        /// <summary>
        /// Is there a folder source available?
        /// </summary>
        public bool ImplementsFolderSource
        {
            get { return Session is IFolderSource; }
        }
        public ClientCapabilities ClientCapabilities { get; private set; }

        /// <summary>
        /// Gets a new context operating on behalf of an explicitly specified user
        /// </summary>
        public RepositoryConnectorContext CreateContext(CallContext ctx)
        {
            bool forceDataAuthentication;
            bool forceAnonymousAuthentication;

            // The user is resolved anew from the given call context, together with flags that
            // force data or anonymous authentication.
            var newUser = AuthenticationHelper.ResolveEffectiveUser(ctx, this.ConnectionId, null, Connection, out forceAnonymousAuthentication, out forceDataAuthentication);
            // Passes no extension authentication data and no explicit login, and denies user
            // interaction.
            var newSession = Cache.GetSession(
                newUser,
                ctx,
                ConnectionContext,
                null,
                forceDataAuthentication,
                forceAnonymousAuthentication,
                ExplicitLogin.No,
                DenyUserInteraction.Yes);

            // Shares the connection, cache, server access and converter with this context but gets
            // its own session. The user, visibility hint and client capabilities come from the new
            // call context.
            return new RepositoryConnectorContext(ConnectionContext, newUser, newSession, Cache,
                ServerAccess, NativeConverter,
                ctx.IsBackgroundUser(), ctx.CallInformation.ClientCapabilities);
        }



        /// <summary>
        /// Gets a new context operating on behalf of permissions (i.e. most likely the system user)
        /// </summary>
        public RepositoryConnectorContext CreateContextForFetchingPermissions()
        {
            try
            {
                return CreateContext(CallContext.Permissions);
            }
            catch (ConnectorException e)
            {
                // Authentication or system failures while logging in for permissions surface as
                // access denied. Any other connector error is rethrown unchanged.
                if (e.HasErrorOfType(ErrorType.AuthenticationFailed, ErrorType.System))
                {
                    throw new AccessDeniedException(ErrorStrings.AuthenticatingPermissionsContextFailed, e);
                }

                throw;
            }
        }

        /// <summary>
        /// Verifies that the session provides provider context and returns one.
        /// </summary>
        public IIconProvider AcquireResourceProvider()
        {
            var iconProvider = Session as IIconProvider;

            // Throws NotSupportedException naming the session type when the session does not
            // provide icons.
            if (iconProvider == null) throw new NotSupportedException(Session.GetType().Name + " is not a resource provider.");

            return iconProvider;
        }

        /// <summary>
        /// Verifies that the session provides folder source and returns one.
        /// </summary>
        public IFolderSource AcquireFolderSource()
        {
            var folderSource = Session as IFolderSource;

            if (folderSource == null) throw new NotSupportedException(Session.GetType().Name + " is not a folder source.");

            return folderSource;
        }

        /// <summary>
        /// Verifies that the session provides an object controller and returns one.
        /// </summary>
        public IObjectController AcquireObjectController()
        {
            var objectController = Session as IObjectController;

            // A session without an object controller is reported as a read-only repository.
            if (objectController == null) throw new ReadOnlyException();

            return objectController;
        }

        public void Close()
        {
            // Clearing CacheableSession below makes Session null, so a second Close throws here.
            if (Session == null)
                throw new InvalidOperationException("The context provider context has been closed already.");

            // If we're not detached, return to cache on close.
            if (!IsDetached)
            {
                // The session goes back to the cache under this context's user and connection. A
                // detached context leaves that step to the context created by Detach.
                Cache.ReturnSessionToCache(SessionUser, ConnectionId, CacheableSession);
            }

            CacheableSession = null;
        }

        /// <summary>
        /// This will cause the returned context to not be closed when this is Disposed.
        /// The original will be closed in either case.
        /// </summary>
        public RepositoryConnectorContext Detach()
        {
            // A context can be detached only once.
            if (IsDetached)
            {
                throw new InvalidOperationException("Cannot double-detach.");
            }

            // From now on this context skips returning the session on Close. The new context,
            // which is not detached, returns the shared session when it is closed.
            this.IsDetached = true;

            return new RepositoryConnectorContext(this.ConnectionContext, SessionUser, CacheableSession, Cache, ServerAccess, NativeConverter, CanUserSeeAllObjects, ClientCapabilities);
        }

        public void Dispose()
        {
            // Disposal runs on a thread-pool task and Dispose returns at once. Session is read
            // when the task runs, so if Close has cleared it by then, nothing is disposed.
            Task.Run(() =>
            {
                (Session as IDisposable)?.Dispose();
            });

        }
    }
}
