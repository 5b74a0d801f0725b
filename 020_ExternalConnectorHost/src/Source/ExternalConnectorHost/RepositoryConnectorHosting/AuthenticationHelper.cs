/*
 * Runs a caller-supplied handler against a repository connection with the right authentication
 * data, choosing which user the credentials belong to and retrying on failure.
 * ResolveEffectiveUser maps the call context and the connection's declared authentication mode to
 * an EffectiveUser. The private ForUser then loads plugin infos and cached credentials through
 * GetConnectionInfoFromCache, or asks the user through PerformAuthenticationFromUser. It builds
 * the session information and calls the handler in a loop of up to MaxRetryAttemptsInRow attempts.
 * Failed attempts raise events, may remove credentials marked invalid from the cache, and clear
 * the data so that the next attempt re-authenticates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Common;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Extensibility.Authentication;
using CyviRel.GroundLink;
using MFilesAPI;
using ExtensionAuthenticationResponse = CyviRel.Common.Types.ExtensionAuthenticationResponse;
using PluginInfo = CyviRel.Common.Types.PluginInfo;
using PluginInfoCollection = CyviRel.Common.Types.PluginInfoCollection;
using TypedValue = CyviRel.Common.Types.TypedValue;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    internal static class AuthenticationHelper
    {
        /// <summary>
        /// Limits attempts within one ForUser call; the counter grows both when no usable data is
        /// found and when an attempt fails or yields a null result that must be retried.
        /// </summary>
        private const int MaxRetryAttemptsInRow = 10;

        /// <summary>
        /// Reports false when the connection cannot open sessions and true for anonymous
        /// connections without touching the cache; otherwise it depends on cached background
        /// credentials, and that lookup throws rather than returning false when the connection has
        /// no authentication plugins.
        /// </summary>
        public static bool IsBackgroundUserAccessible(string connectionId, RemoteRef<IRepositoryConnection> connectionHandle, IServerVaultDataAccess serverVaultDataAccess)
        {
            if (!connectionHandle.Target.CanOpenSessions)
                return false;

            if (connectionHandle.Target.Declaration.AuthenticationMode == ExtensionAuthenticationMode.Anonymous) return true;

            return IsBackgroundUserSet(connectionId, connectionHandle, serverVaultDataAccess);
        }

        public static AuthenticationHelperResult<TResult> ForBackgroundUser<TResult>(
            string system,
            RemoteRef<IRepositoryConnection> connectionHandle,
            RepositoryConnectorHost host,
            OnError onError,
            Func<RepositorySessionInformation, TResult> handler) where TResult : class
        {
            // Resolve the background authentication mode
            var forceAnonymousAuthentication = false;
            // In the anonymous case this sets forceAnonymousAuthentication, which makes ForUser
            // skip the cache and run the handler with no authentication data.
            var effectiveUser = ResolveEffectiveUser(CallContext.Background, system, connectionHandle, out forceAnonymousAuthentication);

            // NullResult.Accept lets a null handler result end the loop, so every OnError value is
            // allowed here. DenyUserInteraction.Yes with the background context also makes every
            // handler failure rethrow at once.
            return ForUser(
                effectiveUser,
                CallContext.Background,
                system,
                new ExtensionAuthenticationResponse(),
                false,
                forceAnonymousAuthentication,
                ExplicitLogin.No,
                DenyUserInteraction.Yes,
                NullResult.Accept,
                onError,
                connectionHandle,
                host,
                handler);
        }

        /// <summary>
        /// Try to authenticate for given data and call given handler wiht authentication details.
        /// If the given details cannot be used to get access to the session the authentication will be tried again as many times as needed.
        /// Every time authentication fails with new reason the authentication data is cleared.
        /// </summary>
        public static AuthenticationHelperResult<TResult> ForUser<TResult>(
            EffectiveUser effectiveUser,
            CallContext ctx,
            string system,
            ExtensionAuthenticationResponse earData,
            bool forceDataAuthentication,
            bool forceAnonymousAuthentication,
            ExplicitLogin explicitLogin,
            DenyUserInteraction denyUserInteraction,
            RemoteRef<IRepositoryConnection> connectionHandle,
            RepositoryConnectorHost host,
            Func<RepositorySessionInformation, TResult> handler) where TResult : class
        {
            // The public overload fixes NullResult.Retry and OnError.Retry: a null result counts
            // as a failure, and errors are rethrown only on the last allowed attempt.
            return ForUser<TResult>(
               effectiveUser,
               ctx,
               system,
               earData,
               forceDataAuthentication,
               forceAnonymousAuthentication,
               explicitLogin,
               denyUserInteraction,
               NullResult.Retry,
               OnError.Retry,
               connectionHandle,
               host,
               handler);
        }

        private static AuthenticationHelperResult<TResult> ForUser<TResult>(
            EffectiveUser effectiveUser,
            CallContext ctx,
            string system,
            ExtensionAuthenticationResponse earData,
            bool forceDataAuthentication,
            bool forceAnonymousAuthentication,
            ExplicitLogin explicitLogin,
            DenyUserInteraction denyUserInteractionCaller,
            NullResult nullResult,
            OnError onError,
            RemoteRef<IRepositoryConnection> connectionHandle,
            RepositoryConnectorHost host,
            Func<RepositorySessionInformation, TResult> handler) where TResult : class
        {
            // ReturnNull is only allowed together with NullResult.Accept; any other pairing throws
            // before any work is done.
            if (onError == OnError.ReturnNull && nullResult != NullResult.Accept)
                throw new ArgumentException("onError");

            // When neither force flag is set, this value is replaced right away by whatever the
            // cache lookup below returns.
            earData = earData ?? new ExtensionAuthenticationResponse();
            PluginInfoCollection pluginInfosCommon = null;

            DenyUserInteraction denyUserInteractionCache = DenyUserInteraction.No;

            if (forceDataAuthentication == false
                && forceAnonymousAuthentication == false)
            {
                // Forced paths skip the cache, so pluginInfosCommon stays null for them until a
                // later refresh fills it lazily.
                GetConnectionInfoFromCache(ctx, connectionHandle, effectiveUser, system, out pluginInfosCommon, out earData, out denyUserInteractionCache);
            }

            // Interaction is denied if either the caller or the cache says so. An explicit login
            // then overrides both and allows it again.
            var denyUserInteraction = denyUserInteractionCaller;
            if (denyUserInteraction == DenyUserInteraction.Yes || denyUserInteractionCache == DenyUserInteraction.Yes)
                denyUserInteraction = DenyUserInteraction.Yes;

            // User explicit login mode allow only if not deny..
            if (explicitLogin == ExplicitLogin.Yes)
                denyUserInteraction = DenyUserInteraction.No;

            TResult result;
            result = null;

            bool authenticationDataUpdated = false;
            bool result_null = false;
            int retryCount = 0;
            bool retry_transientError = false;

            Exception lastException = null;

            // Example with OnError.Retry and a handler that throws a non-transient error every
            // time: attempts with retryCount 0 to 8 clear the data and try again, and the attempt
            // at retryCount 9 rethrows because 9 + 1 reaches 10.
            while (retryCount < MaxRetryAttemptsInRow)
            {
                result_null = false;

                // No existing authentication data..
                if (earData == null || !earData.HasValidAuthenticationData())
                {
                    // New data is requested only in the unforced mode; forced calls keep what they
                    // were given.
                    if (forceAnonymousAuthentication == false && forceDataAuthentication == false)
                    {
                        // This also stops the loop after the first failed attempt when interaction
                        // is denied, because failures set earData to null.
                        if (denyUserInteraction == DenyUserInteraction.Yes)
                        {
                            //could not get access to vault due to invalid credentials or no authentication data
                            throw new AuthenticationDeniedException();
                        }
                        try
                        {
                            // A transient error on the previous attempt is checked with a ping
                            // that does not involve the user. If the ping fails transiently again,
                            // the error escapes. Any other ping failure is ignored and the user is
                            // asked for credentials.
                            if (retry_transientError)
                                host.PingNoUserInteraction(CallContext.Background, host.GetConnection(system));
                        }
                        catch (Exception ex)
                        {
                            // Try again on transient error, otherwise expect that we can continue authentication here..
                            if (ErrorHelper.IsLikelyExternallyTransientError(ex))
                                throw;
                        }

                        DenyUserInteraction retryDenyUserInteraction = DenyUserInteraction.No;
                        // Only reached in the unforced mode, so pluginInfosCommon comes from the
                        // cache lookup. Special user types end here with
                        // SharedCredentialsMissingException.
                        earData = PerformAuthenticationFromUser(ctx, effectiveUser, system, pluginInfosCommon, explicitLogin, host, out retryDenyUserInteraction);
                        if (retryDenyUserInteraction == DenyUserInteraction.Yes)
                        {
                            throw new InteractiveAuthenticationDeniedException();
                        }
                        // Marks the data as new so that the caller can store it, exposed as
                        // UpdateAuthenticationDataToCache.
                        authenticationDataUpdated = true;
                    }
                }

                // We can't blame vault..
                if (forceDataAuthentication)
                    authenticationDataUpdated = true;

                // Pick authentication data
                AuthenticationData authData = null;
                // Only Text-typed output values become authentication properties; a later value
                // with the same name overwrites an earlier one. In anonymous mode authData stays
                // null on purpose.
                if (earData != null && earData.HasValidAuthenticationData() && forceAnonymousAuthentication == false)
                {
                    var namedValuesDict = new Dictionary<string, string>();
                    foreach (var nv in earData.Output.Where(nv => nv.Value.DataType == DataType.Text))
                    {
                        namedValuesDict[nv.Name] = nv.Value.Value.Text;
                    }
                    authData = new AuthenticationData(
                        earData.ConfigurationName,
                        new AuthenticationProperties(namedValuesDict));
                }
                else if (forceAnonymousAuthentication == false)
                {
                    // Without usable data in a non-anonymous mode the handler is not called. The
                    // attempt is counted, so forced data that is invalid spins through all ten
                    // attempts and returns a null result.
                    ++retryCount;
                    continue;
                }

                // The connector can report refreshed credentials through this callback; the flag
                // is checked after a successful call.
                var authRefreshCallback = new RepositoryConnectorAuthenticationRefreshCallback(system, ctx.ServerAccess, effectiveUser);

                var sessionInfo = new HostRepositorySessionInformation(
                    authData,
                    effectiveUser.AuthenticationReason,
                    authRefreshCallback,
                    new HostCyviRelUserInfo(ctx.CallInformation.SpecialUserType.ToCyviRelUserType(), ctx.CallInformation.UserID)
                    );

                try
                {
                    result = handler(sessionInfo);
                }
                catch (ConnectorException ex)
                {
                    // result_null marks an attempt that threw, as distinct from a handler that
                    // returned null, so the break test below can tell the two apart.
                    result_null = true;
                    lastException = ex;

                    //do not report errors to the cache if credentials are invalid for which there
                    // is no remedy. In such cases we should not request new authentication from user.
                    var canRemoveInvalidCredentials = CanRemoveInvalidCredentials(effectiveUser, ex);
                    // Credentials are dropped only when the exception marks them invalid and
                    // shared credentials were not simply missing, so the next prompt starts from
                    // an empty cache entry.
                    if (canRemoveInvalidCredentials)
                    {
                        RemoveInvalidCredentials(ctx, effectiveUser, system, connectionHandle, host);
                    }

                    result = null;

                    host.Events.RaiseOperationFailedEvent(system, ex);

                    var captureOnError = onError;
                    // A restart-required error rethrows at once, whatever onError the caller
                    // chose.
                    if (ex.ErrorType == ErrorType.ExtensionRequiresRestart)
                    {
                        // Client errors are not applicable.
                        captureOnError = OnError.Throw;
                    }

                    // Otherwise the error is either rethrown here or swallowed and retried, with
                    // the transient flag deciding whether the next attempt pings first.
                    if (MustThrowException(ctx, denyUserInteractionCaller, captureOnError, retryCount))
                        throw;

                    // Remembered for the next iteration, where it triggers the ping before
                    // prompting the user.
                    retry_transientError = ErrorHelper.IsLikelyExternallyTransientError(ex);
                }
                catch (Exception e)
                {
                    result_null = true;
                    lastException = e;

                    result = null;

                    host.Events.RaiseOperationFailedEvent(system, e);

                    if (MustThrowException(ctx, denyUserInteractionCaller, onError, retryCount))
                        throw;

                    retry_transientError = ErrorHelper.IsLikelyExternallyTransientError(e);
                }

                // After a successful call that refreshed credentials, the stored response is
                // re-read from the cache so the returned UpdatedResponse matches what the
                // connector saved.
                if (result != null && authRefreshCallback.AuthenticationDataUpdated)
                {
                    if (pluginInfosCommon == null)
                        pluginInfosCommon = ConvertPluginInfos(connectionHandle.GetSupportedAuthenticationsOrEmpty(effectiveUser.AuthenticationReason));

                    var dummy = false;
                    earData = ctx.ServerAccess.GetExtensionAuthenticationFromCache(
                        effectiveUser.UserId,
                        effectiveUser.UserType,
                        system,
                        pluginInfosCommon,
                        true,
                        out dummy);
                }

                //done now, connection was a success
                if ((!result_null && (result != null || nullResult != NullResult.Retry)) || forceDataAuthentication || forceAnonymousAuthentication)
                {
                    break;
                }
                else
                {
                    // Clearing the data sends the next attempt back through the prompt branch, or
                    // into AuthenticationDeniedException when interaction is denied.
                    earData = null;
                    ++retryCount;
                }
            }


            // lastException may hold an error from an earlier attempt even when a later attempt
            // produced a result.
            return new AuthenticationHelperResult<TResult>(result, authenticationDataUpdated, earData, lastException);
        }

        /// <summary>
        /// A null user yields false. Credentials must be flagged invalid, and a
        /// SharedCredentialsMissingException found in the exception blocks removal, since removing
        /// would not help.
        /// </summary>
        public static bool CanRemoveInvalidCredentials(EffectiveUser effectiveUser, ConnectorException ex)
        {
            if (effectiveUser == null)
                return false;

            if (!ex.AreCredentialsInvalid())
                return false;

            //do not remove credentials if shared credentials were missing
            return !ex.HasExceptionOfType<SharedCredentialsMissingException>();
        }

        /// <summary>
        /// With a handle, removal is skipped when the connector's declaration does not request it.
        /// Without a handle, removal always happens.
        /// </summary>
        public static void RemoveInvalidCredentials(CallContext ctx, EffectiveUser effectiveUser, string connectionId,
            RemoteRef<IRepositoryConnection> connectionHandle, RepositoryConnectorHost host)
        {

            RemoteRef<RepositoryConnectorDeclaration> declaredInfo = null;
            if (connectionHandle != null)
            {
                declaredInfo = RemoteRef.Wrap(connectionHandle.Target.Declaration);
                if (!declaredInfo.Target.RemoveInvalidCredentials)
                    return;
            }

            // The cached entry is keyed by user id, user type and connection id.
            ctx.ServerAccess.RemoveExtensionAuthentication(effectiveUser.UserId, effectiveUser.UserType, connectionId);

            // Special user types cannot be asked for new credentials, so the failure is also sent
            // to the error reporter, with the connector's display name and the vault GUID.
            if (effectiveUser.UserType.IsSpecialUser())
            {
                var vaultGuid = ((IVault)ctx.ServerAccess.Vault).GetGUID();
                //report error to the connection..
                host.ApplicationHost.ErrorReporter.ReportError(
                   host.GetConnectionFullNameAndId(connectionId),
                   string.Format(ErrorStrings.AuthenticationFailed, declaredInfo.Target.DisplayName, vaultGuid));
            }
        }

        /// <summary>
        /// Caller-supplied data must be valid: valid data forces data authentication, and invalid
        /// data throws at once so that the client can offer other credentials. An anonymous
        /// connection then clears the force flag, because anonymous mode wins.
        /// </summary>
        public static EffectiveUser ResolveEffectiveUser(CallContext ctx, string system, ExtensionAuthenticationResponse earData,
            RemoteRef<IRepositoryConnection> connectionHandle, out bool forceAnonymousAuthentication, out bool forceDataAuthentication)
        {
            forceDataAuthentication = false;
            if (earData != null)
            {
                if (earData.HasValidAuthenticationData())
                {
                    forceDataAuthentication = true;
                }
                else
                {
                    // Throws an exception to advance client to enter alternative credentials..
                    throw new AuthenticationFailedException(ErrorStrings.AuthenticationDetailsInvalid);
                }
            }

            var effectiveUser = ResolveEffectiveUser(
                ctx,
                system,
                connectionHandle,
                out forceAnonymousAuthentication);

            if (forceAnonymousAuthentication)
            {
                // This reassigns only the local parameter; the caller's object is unchanged.
                earData = null;
                forceDataAuthentication = false;
            }

            return effectiveUser;
        }

        /// <summary>
        /// This method gets called through cached AuthenticationMode() in connector (as connector type).
        /// It is called overly many times per user request, so it should be reasonably efficient.
        /// </summary>
        public static EffectiveUser ResolveEffectiveUser(CallContext ctx, string system, RemoteRef<IRepositoryConnection> connectionHandle, out bool forceAnonymousAuthentication)
        {
            // Example: a background context on a Common-mode connection with no cached indexer
            // credentials takes the useEurUser path and becomes SingleUser with id int.MinValue.
            // It keeps the reason OpenBackgroundSession, because the null-coalescing step at the
            // end only fills an unset reason.
            forceAnonymousAuthentication = false;
            var extensionType = GetExtensionAuthenticationType(system, connectionHandle);

            var userId = 0;
            var userType = ExtensionAuthenticationSpecialUserType.None;
            bool useEurUser = false;
            //valid values for ExternalRepositories::AuthenticationReason enum
            AuthenticationReason? authenticationReason = null;

            if (ctx.IsBackgroundUser())
            {
                authenticationReason = AuthenticationReason.OpenBackgroundSession;
                var pluginInfos = connectionHandle.GetSupportedAuthenticationsOrEmpty(authenticationReason.Value);
                var pluginInfosCommon = ConvertPluginInfos(pluginInfos);
                bool dummy = false;
                // The indexer entry is probed with the refresh flag off. Any cached entry makes
                // the background user the shared indexer identity.
                if (ctx.ServerAccess.GetExtensionAuthenticationFromCache(
                    int.MinValue,
                    ExtensionAuthenticationSpecialUserType.Indexer,
                    system,
                    pluginInfosCommon,
                    false,
                    out dummy) != null)
                {
                    userId = int.MinValue;
                    userType = ExtensionAuthenticationSpecialUserType.Indexer;
                }
                else if (extensionType == ExtensionAuthenticationMode.UserSpecific)
                {
                    userId = int.MinValue;
                    userType = ExtensionAuthenticationSpecialUserType.Indexer;
                }
                else
                {
                    useEurUser = true;
                }
            }
            else if (ctx.IsPermissionRetrievalUser())
            {
                userId = int.MinValue;
                userType = ExtensionAuthenticationSpecialUserType.PullPermission;
                authenticationReason = AuthenticationReason.PullPermissionSessionOpen;
            }

            // Because && binds tighter than ||, this runs for ordinary calls, and for background
            // calls that fell through with useEurUser set.
            if (!ctx.IsPermissionRetrievalUser() && !ctx.IsBackgroundUser() || useEurUser)
            {
                // UserSpecific and Anonymous keep the caller's own id and type. Common uses one
                // shared SingleUser identity with id int.MinValue for everyone.
                if (extensionType == ExtensionAuthenticationMode.UserSpecific)
                {
                    userId = ctx.CallInformation.UserID;
                    userType = ctx.CallInformation.SpecialUserType;

                }
                else if (extensionType == ExtensionAuthenticationMode.Common)
                {
                    userId = int.MinValue;
                    userType = ExtensionAuthenticationSpecialUserType.SingleUser;
                }
                else if (extensionType == ExtensionAuthenticationMode.Anonymous)
                {
                    userId = ctx.CallInformation.UserID;
                    userType = ctx.CallInformation.SpecialUserType;
                    forceAnonymousAuthentication = true;
                }
                else
                {
                    // This shouldn't never happen..
                    throw new InvalidOperationException();
                }
            }

            // Ordinary users get a reason derived from their user type, while background and
            // permission-retrieval users keep the reason set above.
            authenticationReason = authenticationReason ?? EffectiveUser.ToAuthenticationReason(userType);
            return new EffectiveUser(userType, userId, authenticationReason.Value);
        }

        public static ExtensionAuthenticationMode GetExtensionAuthenticationType(string system, RemoteRef<IRepositoryConnection> connectionHandle)
        {
            // A missing handle is reported as an invalid configuration naming the system.
            if (connectionHandle == null)
                throw new InvalidOperationException(string.Format(ErrorStrings.InvalidConfigurationForRepository, system));

            return connectionHandle.Target.Declaration.AuthenticationMode;
        }
        private static ExtensionAuthenticationResponse PerformAuthenticationFromUser(
            CallContext ctx,
            EffectiveUser effectiveUser,
            string system,
            PluginInfoCollection pluginInfos,
            ExplicitLogin explicitLogin,
            RepositoryConnectorHost host,
            out DenyUserInteraction denyUserInteraction)
        {
            ExtensionAuthenticationResponse earData = null;
            // Only an ordinary user, one with no special user type, can be prompted. The resolved
            // identity must match the calling user, or the call throws.
            if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.None)
            {
                if (effectiveUser.UserType != ctx.CallInformation.SpecialUserType
                    || effectiveUser.UserId != ctx.CallInformation.UserID)
                    throw new InvalidOperationException(ErrorStrings.InvalidUser);

                var connection = host.GetConnection(system);
                // The user is shown the connection's display name and chooses among the supplied
                // plugins. The out value reports whether the user refused interaction.
                if (pluginInfos != null && pluginInfos.Count() > 0)
                {
                    var initializationInfo = connection.Connection.Declaration;
                    string connectionName = initializationInfo.DisplayName;
                    earData = ctx.GetAuthenticationData(system, connectionName, pluginInfos, explicitLogin, out denyUserInteraction);
                }
                else
                {
                    throw new InvalidOperationException(string.Format(ErrorStrings.NoAuthenticationPlugin, system));
                }
            }
            else
            {
                // Shared identities cannot be prompted, so missing credentials become
                // SharedCredentialsMissingException, which CanRemoveInvalidCredentials later
                // treats as no reason to drop the cache entry.
                if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.Indexer)
                    throw new SharedCredentialsMissingException(ErrorStrings.IndexerUserCredentialsNotValid);
                else
                    throw new SharedCredentialsMissingException(ErrorStrings.CommonUserCredentialsNotValid);
            }

            return earData;
        }

        /// <summary>
        /// Copies the default flag, the name and the provider name, and stores each configuration
        /// entry as a Text-typed named value.
        /// </summary>
        internal static PluginInfo ConvertPluginInfo(AuthenticationInfo plugin)
        {
            var pluginInfo = new PluginInfo();
            pluginInfo.IsDefault = plugin.IsDefault;
            pluginInfo.Name = plugin.Name;
            pluginInfo.AssemblyName = plugin.ProviderName;

            foreach (var configItem in plugin.Configuration)
                pluginInfo.Configuration.Add(new NamedValue(configItem.Key, TypedValue.Text(configItem.Value)));

            return pluginInfo;
        }

        /// <summary>
        /// A null input gives an empty collection, so the result is never null.
        /// </summary>
        internal static PluginInfoCollection ConvertPluginInfos(AuthenticationInfoCollection plugins)
        {
            var plugins2 = new PluginInfoCollection();
            if (plugins != null)
            {
                foreach (var plugin in plugins)
                    plugins2.Add(ConvertPluginInfo(plugin));
            }
            return plugins2;
        }

        // Reads the supported authentication plugins and the cached authentication data for the effective user.
        private static void GetConnectionInfoFromCache(CallContext ctx, RemoteRef<IRepositoryConnection> connectionHandle, EffectiveUser effectiveUser, string system,
            out PluginInfoCollection pluginInfosCommon, out ExtensionAuthenticationResponse earData, out DenyUserInteraction denyUserInteraction)
        {
            pluginInfosCommon = null;
            earData = null;
            denyUserInteraction = DenyUserInteraction.No;

            // The plugin list is chosen by the authentication reason that matches the user type. A
            // user type outside the four handled ones throws NotImplementedException.
            if (connectionHandle == null)
                throw new InvalidOperationException(string.Format(ErrorStrings.InvalidConfigurationForRepository, system));

            AuthenticationInfoCollection plugins = null;
            if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.Indexer)
            {
                plugins = connectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.OpenBackgroundSession);
            }
            else if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.PullPermission)
            {
                plugins = connectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.PullPermissionSessionOpen);
            }
            else if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.SingleUser)
            {
                plugins = connectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.ReAuthenticateSingleUserSession);
            }
            else if (effectiveUser.UserType == ExtensionAuthenticationSpecialUserType.None)
            {
                plugins = connectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.ValidateUserSession);
            }
            else
            {
                throw new NotImplementedException(string.Format(ErrorStrings.AuthenticationForUserTypeNotImplemented, effectiveUser.UserType.ToString()));
            }

            pluginInfosCommon = ConvertPluginInfos(plugins);

            // Because the conversion never returns null, this in effect tests for at least one
            // plugin; with none, a plain Exception naming the system is thrown.
            if (pluginInfosCommon != null && pluginInfosCommon.Count() > 0)
            {
                var dummy = false;

                // Unlike the indexer probe in ResolveEffectiveUser, this lookup passes true for
                // the refresh flag.
                earData = ctx.ServerAccess.GetExtensionAuthenticationFromCache(
                    effectiveUser.UserId,
                    effectiveUser.UserType,
                    system,
                    pluginInfosCommon,
                    true,
                    out dummy);

                // Deny user interaction if we know that user denied it before..
                denyUserInteraction = dummy ? DenyUserInteraction.Yes : DenyUserInteraction.No;
            }
            else
            {
                throw new Exception(string.Format(ErrorStrings.NoAuthPluginConfiguration, system));
            }
        }

        /// <summary>
        /// Returns true only when the resolved background user has valid cached data. The anonymous
        /// out value is ignored here.
        /// </summary>
        private static bool IsBackgroundUserSet(string system, RemoteRef<IRepositoryConnection> connectionHandle, IServerVaultDataAccess serverAccess)
        {
            bool extensionMode = false;
            var effectiveUser = ResolveEffectiveUser(CallContext.Background, system, connectionHandle, out extensionMode);

            PluginInfoCollection pluginInfos = null;
            ExtensionAuthenticationResponse authData = null;
            DenyUserInteraction denyUserInteraction = DenyUserInteraction.No;

            GetConnectionInfoFromCache(CallContext.Background, connectionHandle, effectiveUser, system, out pluginInfos, out authData, out denyUserInteraction);

            if (authData == null || !authData.HasValidAuthenticationData())
            {
                return false;

            }

            return true;
        }

        /// <summary>
        /// Accept lets a null handler result end the loop; Retry treats it like a failure and
        /// re-authenticates.
        /// </summary>
        private enum NullResult
        {
            Accept,
            Retry,
        }

        /// <summary>
        /// Throw rethrows the first failure, Retry rethrows on the last allowed attempt, and
        /// ReturnNull never causes a rethrow by itself.
        /// </summary>
        public enum OnError
        {
            Throw,
            Retry,
            ReturnNull,
        }

        /// <summary>
        /// Helper to determine whether an exception must be raised.
        /// </summary>
        private static bool MustThrowException(CallContext ctx, DenyUserInteraction denyUserInteractionCaller, OnError onError, int retryCount)
        {
            // Rethrows when a background call cannot fall back to asking a user, when onError is
            // Throw, or when onError is Retry and this is the tenth attempt: with retryCount 9, 9
            // + 1 >= 10.
            if (ctx.IsBackgroundUser() && denyUserInteractionCaller == DenyUserInteraction.Yes)
            {
                //cannot retry via user interaction
                return true;
            }
            else if (onError == OnError.Throw)
            {
                return true;
            }
            else if (onError == OnError.Retry
                && (retryCount + 1) >= MaxRetryAttemptsInRow)
            {
                return true;
            }
            return false;
        }
    }
}
