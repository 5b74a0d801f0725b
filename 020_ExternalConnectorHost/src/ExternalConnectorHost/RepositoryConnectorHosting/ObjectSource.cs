/*
 * Fetches object version data from a repository connector session for a set of identities and can
 * enforce a required access level. The entry method first adjusts which parts of the request are
 * needed, based on access checking, object filtering and property usage. It then fetches through
 * the user's session alone, or, when the connection needs a dedicated permissions context, through
 * two parallel fetches that are merged by requested identity. Filtered objects become not-found
 * responses, and each response can pass through the access check. The core method is an iterator,
 * so the request changes and the repository calls wait until the returned sequence is enumerated.
 */
using CyviRel.Common.Types.Acl;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public static class ObjectSourceHelper
    {
        /// <summary>
        /// Represents ways in which the repository rerquired by us has to conform to the interface:
        /// 1. Valid response for each object. No item missing, no extra.
        /// 3. Successful responses don't contain Error.
        /// 4. Unsuccessful responses contain Error.
        /// </summary>
        internal static IEnumerable<ObjectVersionDataResponse> GetObjectDataAndCheckAccess(
            CallContext ctx, IEnumerable<ObjectVersionIdentity> itemIds, HostObjectVersionDataRequest request,
            ObjectAccess requiredAccess, RepositoryConnectorContext context)
        {
            // When this debug option is set, the results pass through ConvertErrorsTo with a
            // generic error type and the object version factory that builds error responses.
            if (context.Declaration.Target.DebugOptions.TreatAllErrorsAsGeneric)
            {
                return
                    GetObjectDataAndCheckAccessPrivate(ctx, itemIds, request, requiredAccess, context)
                    .ConvertErrorsTo(ErrorType.Generic, ResponseFactory.ObjectVersionDataResponse);
            }

            return
                GetObjectDataAndCheckAccessPrivate(ctx, itemIds, request, requiredAccess, context);
        }

        private static IEnumerable<ObjectVersionDataResponse> GetObjectDataAndCheckAccessPrivate(
            CallContext ctx, IEnumerable<ObjectVersionIdentity> itemIds, HostObjectVersionDataRequest request,
            ObjectAccess requiredAccess, RepositoryConnectorContext context)
        {
            // Read from the request as the caller gave it, before PrepareForAccessCheck can
            // replace the request. Later it decides whether permissions are stripped from
            // successful results.
            bool permissionsIgnored = request.Permissions.Usage == RequestPartUsage.Ignored;

            bool ensureAccess = AuthorizationHelper.NeedToEnsureAccess(ctx, requiredAccess, context);

            if (ensureAccess)
            {
                // The prepared request replaces the caller's request for every later step.
                request = AuthorizationHelper.PrepareForAccessCheck(ctx, request, context);
            }

            // When the Properties usage is OutOfBand, the branch below overwrites this setting
            // with OutOfBand.
            if (context.ObjectFilter.NeedToEnsureFilterForObjects(itemIds))
            {
                // If we were filtering, but didn't ask for ObjectInfo, try to fetch it for verbose logging.
                request.SetObjectInfoRequest(RequestPartUsage.NotNeeded);
            }

            // The object info part follows the properties part: not needed stays not needed, and
            // out of band becomes out of band. Any other usage keeps the setting made above.
            if (request.Properties.Usage == RequestPartUsage.NotNeeded)
            {

                request.SetObjectInfoRequest(RequestPartUsage.NotNeeded);
            }
            else if (request.Properties.Usage == RequestPartUsage.OutOfBand)
            {
                // Properties will be fetched separately.
                request.SetObjectInfoRequest(RequestPartUsage.OutOfBand);
            }

            var response = GetObjectData(itemIds, request, context);

            // Runs before the access check, so filtered objects reach the check as not-found
            // responses rather than as data.
            response = context.ObjectFilter.ReplaceFilteredObjectsWithNotFound(response);

            if (ensureAccess)
            {
                foreach (var access in AuthorizationHelper.DoAccessCheck(ctx, response, requiredAccess, context))
                {
                    // When the caller ignored permissions, the permissions fetched only for the
                    // access check are cleared from successful results. Failed results keep their
                    // error unchanged.
                    if (permissionsIgnored)
                    {
                        if (access.Successful)
                        {
                            access.Result.Permissions = null;
                        }
                    }

                    yield return access;
                }
            }
            else
            {
                foreach (var result in response)
                    yield return result;
            }
        }

        private static IEnumerable<ObjectVersionDataResponse> GetObjectData(IEnumerable<ObjectVersionIdentity> itemIds, HostObjectVersionDataRequest request, RepositoryConnectorContext context)
        {
            // Permissions are fetched separately only when the connection needs a dedicated
            // context and the request requires permissions. Otherwise one call on the user's
            // session serves everything, without a visibility check.
            if (context.UseDedicatedContextForPermissions && request.PermissionsRequired)
            {
                return GetObjectDataAndPermissionsSeparately(itemIds, request, context);
            }
            else
            {
                return GetObjectData(itemIds, request, VerifyVisiblityBehaviour.DoNotVerify, context.Session);
            }
        }

        private static IEnumerable<ObjectVersionDataResponse> GetObjectDataAndPermissionsSeparately(IEnumerable<ObjectVersionIdentity> itemIds, HostObjectVersionDataRequest request, RepositoryConnectorContext context)
        {
            // Item1 becomes the request run under the user's session and Item2 the request run
            // under the permissions session.
            var separatedRequests = AuthorizationHelper.SeparatePermissionsRequest(request);

            var objectRequest = separatedRequests.Item1;
            var permissionsRequest = separatedRequests.Item2;

            List<ObjectVersionDataResponse> objectResponses;
            Dictionary<ObjectVersionIdentity, ObjectVersionDataResponse> permissionResponses;

            using (var permissionsContext = context.CreateContextForFetchingPermissions())
            {
                itemIds.ToReadOnlyList();
                // The object fetch runs on the user's session with visibility verification. Even a
                // request with no data parts therefore confirms that the user can see each
                // version.
                var resultsTask = Task.Run(() => GetObjectData(itemIds, objectRequest, VerifyVisiblityBehaviour.Verify, context.Session).ToList());

                // Runs concurrently on the permissions session, with authentication failures
                // turned into access denied. Results are indexed by requested identity for the
                // merge below, and a repeated identity makes ToDictionary throw, which surfaces
                // through WaitAll.
                var permissionsTask =
                Task.Run(() =>
                            GetObjectData(itemIds, permissionsRequest, VerifyVisiblityBehaviour.DoNotVerify, permissionsContext.Session)
                            .ToDictionary(key => key.RequestedIdentity, value => value))
                    .ConvertAuthenticationFailureToAccessDenied(ErrorStrings.AuthenticatingPermissionsContextFailed);

                try
                {
                    // Both tasks finish before either result is read. A fault in either one
                    // arrives here as an AggregateException.
                    Task.WaitAll(resultsTask, permissionsTask);
                }
                catch (AggregateException ae)
                {
                    // If there's one exception, wrap that, otherwise throw an aggregate of them
                    if (ae.InnerExceptions.Count == 1)
                    {
                        // A single failure is rethrown as a ConnectorException whose error type is
                        // parsed from the aggregate, with the original exception kept as the inner
                        // exception.
                        throw new ConnectorException(Exceptions.AggregateConnectorException.ParseErrorType(ae), "",
                            ae.InnerException);
                    }
                    else
                    {
                        throw new Exceptions.AggregateConnectorException(ae);
                    }
                }

                objectResponses = resultsTask.Result;
                permissionResponses = permissionsTask.Result;
                // Reached only when both tasks succeeded. On failure the using block disposes the
                // permissions context without closing it.
                permissionsContext.Close();
            }
            foreach (var r in objectResponses)
            {
                ObjectVersionDataResponse p;
                // An object with no permission entry is reported to the host's error reporter and
                // then treated as access denied.
                if (!permissionResponses.TryGetValue(r.RequestedIdentity, out p))
                {
                    context.Host.ApplicationHost.ErrorReporter.ReportError(
                        context.Host.GetConnectionFullNameAndId(context.ConnectionId), string.Format(ErrorStrings.ObjectPermissionsMissingWhenFetchingObjects, r.RequestedIdentity));

                    p = new ObjectVersionDataResponse(r.RequestedIdentity, new ErrorInfo(ErrorType.AccessDenied, string.Format(ErrorStrings.NoAccessToObject, r.RequestedIdentity)));
                }

                // A failed object response keeps its own error, while a successful one takes the
                // permission response's error, if any. For example, if the data succeeded but
                // permissions returned AccessDenied, the caller gets AccessDenied for that
                // identity.
                var queriedError = r.Successful ? p.Error : r.Error;

               if (queriedError != null)
                {
                    yield return new ObjectVersionDataResponse(r.RequestedIdentity, queriedError);
                }
                else
                {
                    // Merges the fetched permissions into the object result, following the
                    // original request, before yielding it.
                    AuthorizationHelper.SetPermissions(request, r.Result, p.Result);
                    yield return r;
                }
            }
        }

        /// <summary>
        /// Chooses whether a request with no data parts must still confirm visibility with the
        /// repository.
        /// </summary>
        enum VerifyVisiblityBehaviour
        {
            DoNotVerify,
            Verify
        }

        private static IEnumerable<ObjectVersionDataResponse> GetObjectData(IEnumerable<ObjectVersionIdentity> itemIds, HostObjectVersionDataRequest request, VerifyVisiblityBehaviour visibilityRequirement, IRepositorySession session)
        {

            // There are three paths. Requested data is fetched from the session through the
            // remoting call wrapper. With no data parts but Verify, only visibility is asked.
            // Otherwise no repository call is made.
            if (request.HasRequestedData)
            {
                var actualResponse = GroundLink.GrpcRemoting.RemoteCallControl.Extended(() => ((IObjectSource)session).GetObjectData(itemIds.ToReadOnlyList(), request));

                foreach (var response in actualResponse)
                {
                    yield return response;
                }
            }
            else if (visibilityRequirement == VerifyVisiblityBehaviour.Verify)
            {
                var responses = ((IObjectSource)session).GetVersionVisibilityToUser(itemIds.ToReadOnlyList());

                foreach (var r in responses)
                {
                    if (r.Visible)
                    {
                        // A visible item is answered with data holding only the latest visible
                        // version identity, which may differ from the requested identity.
                        yield return new ObjectVersionDataResponse(r.RequestedIdentity, new ObjectVersionData(r.LatestVisibleVersionIdentity));
                    }
                    else
                    {
                        yield return new ObjectVersionDataResponse(r.RequestedIdentity, ErrorType.AccessDenied);
                    }
                }
            }
            else
            {
                // Each identity is echoed back as a successful response that carries only that
                // identity.
                var response =
                    itemIds.Select(
                        id => new ObjectVersionDataResponse(id, new ObjectVersionData(id)));
                foreach (var r in response)
                {
                    yield return r;
                }
            }
        }
    }
}
