/*
 * Enforces the caller's access rights on data returned by a repository connector. Requests are
 * first widened through PrepareForAccessCheck so that permissions come back, plus object info when
 * deleted objects must be hidden. DoAccessCheck then turns those permissions into ACLs via
 * ProcessPermissions and asks the server whether the caller has the required access. Plain data
 * lists drop the items that fail, while response lists keep one entry per request and replace
 * failing entries with ObjectNotFound errors. SeparatePermissionsRequest splits a request into a
 * part without permissions and a permissions-only part, and SetPermissions merges the fetched
 * permissions back into the other data.
 */
using CyviRel.Common.Types.Acl;
using CyviRel.Extensibility;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public static class AuthorizationHelper
	{
		/// <summary>
		/// Returns false, so no ACL check is done, when no access is needed, when the target does
		/// not enforce ACLs, when only Read is needed and the user can see all objects, or when the
		/// user can edit and delete all objects. A user who can see all objects but needs more than
		/// Read is still checked unless they can also edit and delete all objects.
		/// </summary>
		internal static bool NeedToEnsureAccess(CallContext ctx, ObjectAccess requiredAccess, RepositoryConnectorContext context)
		{
			if (requiredAccess == ObjectAccess.NoAccess)
				return false;

			if (!context.Declaration.Target.AclOptions.EnforceAcls)
				return false;

			if (ctx.CallInformation.UserCanSeeAllObjects && requiredAccess == ObjectAccess.Read)
				return false;

			if (ctx.CallInformation.UserCanEditAndDeleteAllObjects)
				return false;

			return true;
		}

		internal static HostObjectVersionDataRequest PrepareForAccessCheck(CallContext ctx, HostObjectVersionDataRequest request, RepositoryConnectorContext context)
		{
			// Works on a clone so the caller's request is left unchanged. Permissions are always
			// required because DoAccessCheck builds ACLs from them.
			request = HostObjectVersionDataRequest.CreateClone(request)
				.SetPermissionsRequest(RequestPartUsage.Required);

			// Object info is only needed for the deleted flag, which matters only when deleted
			// objects must be hidden.
			if (!ctx.CallInformation.UserCanSeeDeletedObjects)
				request.SetObjectInfoRequest(RequestPartUsage.Required);

			return request;
		}

		internal static HostFolderDataRequest PrepareForAccessCheck(CallContext ctx, HostFolderDataRequest request, RepositoryConnectorContext context)
		{
			request = HostFolderDataRequest.CreateClone(request)
				.SetPermissionsRequest(RequestPartUsage.Required);

			if (!ctx.CallInformation.UserCanSeeDeletedObjects)
			{
				// If object data is already requested, object info is added to that nested
				// request. Otherwise a new object-data request is attached that asks only for
				// object info.
				if (request.ObjectData.Usage != RequestPartUsage.NotRequired)
				{
					request.HostObjectDataRequest.SetObjectInfoRequest(RequestPartUsage.Required);
				}
				else
				{
					var objectDataRequest = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
					objectDataRequest.SetObjectInfoRequest(RequestPartUsage.Required);
					request.SetObjectDataRequest(RequestPartUsage.Required, objectDataRequest);
				}
			}

			return request;
		}

		internal static IEnumerable<ObjectVersionData> DoAccessCheck(CallContext ctx, IEnumerable<ObjectVersionData> objects, RepositoryConnectorContext context)
		{
			// The input is read three times (identities, permissions, loop), so it is materialized
			// once. Because this is an iterator, nothing runs until the result is enumerated.
			objects = objects.ToList();
			var accessCheckResultsByObject = ProcessPermissions(ctx, objects.Select(p => p.Identity), objects.Select(p => p.Permissions), ObjectAccess.Read, context)
				.ToDictionary(key => key.Item1, value => value.Item2);

			foreach (var item in objects)
			{
				// Every identity has an entry here, because ProcessPermissions gets all items.
				if (accessCheckResultsByObject[item.Identity])
				{
					if (ctx.CallInformation.UserCanSeeDeletedObjects)
					{
						yield return item;
					}
					else
					{
						// GetIsDeletedOrDefault treats missing data or info as not deleted, so
						// such items are still returned.
						if (!item.GetIsDeletedOrDefault()) yield return item;
					}
				}
			}
		}

		internal static IEnumerable<FolderData> DoAccessCheck(CallContext ctx, IEnumerable<FolderData> folders, RepositoryConnectorContext context)
		{
			folders = folders.ToList();
			var accessCheckResultsByFolder = ProcessPermissions(ctx, folders.Select(p => p.Identity), folders.Select(p => p.Permissions), ObjectAccess.Read, context)
				.ToDictionary(key => key.Item1, value => value.Item2);

			foreach (var item in folders)
			{
				if (accessCheckResultsByFolder[item.Identity])
				{
					if (ctx.CallInformation.UserCanSeeDeletedObjects)
					{
						yield return item;
					}
					else
					{
						if (!item.ObjectData.GetIsDeletedOrDefault()) yield return item;
					}
				}
			}
		}

		internal static IEnumerable<ObjectVersionDataResponse> DoAccessCheck(CallContext ctx, IEnumerable<ObjectVersionDataResponse> responses, ObjectAccess requiredAccess, RepositoryConnectorContext context)
		{
			responses = responses.ToList();
			// Only successful responses carry a Result, so only they are checked. Identities and
			// permissions are paired by position, so both selections must keep the same order.
			var accessCheckResultsByFolder = ProcessPermissions(ctx, responses.WhereSuccessful().Select(p => p.RequestedIdentity), responses.WhereSuccessful().Select(p => p.Result.Permissions), requiredAccess, context)
				.ToDictionary(key => key.Item1, value => value.Item2);

			foreach (var response in responses)
			{
				bool requestUserIsAllowed;
				// A failed response has no result entry. It passes through with its own error,
				// unless that error is ObjectNotFound, in which case it is rewritten below with
				// the no-access message.
				if (!accessCheckResultsByFolder.TryGetValue(response.RequestedIdentity, out requestUserIsAllowed))
				{
					requestUserIsAllowed = response.Error.Type != ErrorType.ObjectNotFound;
				}

				if (requestUserIsAllowed)
				{
					if (ctx.CallInformation.UserCanSeeDeletedObjects)
					{
						yield return response;
					}
					else if (response.Successful && response.Result.GetIsDeletedOrDefault())
					{
						yield return new ObjectVersionDataResponse(response.RequestedIdentity, new ErrorInfo(ErrorType.ObjectNotFound, string.Format(ErrorStrings.NoAccessToObject, response.RequestedIdentity)));
					}
					else
					{
						yield return response;
					}
				}
				else
				{
					yield return new ObjectVersionDataResponse(response.RequestedIdentity, new ErrorInfo(ErrorType.ObjectNotFound, string.Format(ErrorStrings.NoAccessToObject, response.RequestedIdentity)));
				}
			}
		}

		/// <summary>
		/// Same flow as the object-response overload, but it always requires Read and takes the
		/// deleted flag from the folder's ObjectData.
		/// </summary>
		internal static IEnumerable<FolderDataResponse> DoAccessCheck(CallContext ctx, IEnumerable<FolderDataResponse> responses, RepositoryConnectorContext context)
		{
			responses = responses.ToList();
			var accessCheckResultsByFolder = ProcessPermissions(ctx, responses.WhereSuccessful().Select(p => p.RequestedIdentity), responses.WhereSuccessful().Select(p => p.Result.Permissions), ObjectAccess.Read, context)
				.ToDictionary(key => key.Item1, value => value.Item2);

			foreach (var response in responses)
			{
				bool requestUserIsAllowed;
				if (!accessCheckResultsByFolder.TryGetValue(response.RequestedIdentity, out requestUserIsAllowed))
				{
					requestUserIsAllowed = response.Error.Type != ErrorType.ObjectNotFound;
				}

				if (requestUserIsAllowed)
				{
					if (ctx.CallInformation.UserCanSeeDeletedObjects)
					{
						yield return response;
					}
					else if (response.Successful && response.Result.ObjectData.GetIsDeletedOrDefault())
					{
						yield return new FolderDataResponse(response.RequestedIdentity, new ErrorInfo(ErrorType.ObjectNotFound, string.Format(ErrorStrings.NoAccessToFolder, response.RequestedIdentity)));
					}
					else
					{
						yield return response;
					}
				}
				else
				{
					yield return new FolderDataResponse(response.RequestedIdentity, new ErrorInfo(ErrorType.ObjectNotFound, string.Format(ErrorStrings.NoAccessToFolder, response.RequestedIdentity)));
				}
			}
		}

		internal static Tuple<HostObjectVersionDataRequest, HostObjectVersionDataRequest> SeparatePermissionsRequest(HostObjectVersionDataRequest request)
		{
			// The first request keeps every part except permissions. The second starts from
			// CreateEmpty and asks only for permissions, with the original usage.
			var requestWithoutPermissions = HostObjectVersionDataRequest.CreateClone(request).SetPermissionsRequest(RequestPartUsage.NotRequired);
			var permissionsRequest = HostObjectVersionDataRequest.CreateEmpty(request).SetPermissionsRequest(request.Permissions.Usage);
			return Tuple.Create(requestWithoutPermissions, permissionsRequest);
		}

		internal static Tuple<HostFolderDataRequest, HostFolderDataRequest> SeparatePermissionsRequest(HostFolderDataRequest request)
		{
			var folderReqWithoutPermissions = HostFolderDataRequest.CreateClone(request).SetPermissionsRequest(RequestPartUsage.NotRequired);
			// The nested object-data request also loses its permissions part, so that the
			// permissions come only from the second request.
			if (folderReqWithoutPermissions.ObjectData.Usage != RequestPartUsage.NotRequired)
				folderReqWithoutPermissions.HostObjectDataRequest.SetPermissionsRequest(RequestPartUsage.NotRequired);

			var permissionsRequest = HostFolderDataRequest.CreateEmpty(request, HostFolderDataRequest.ObjectDataRequestCopyBehaviour.None).SetPermissionsRequest(request.Permissions.Usage);
			// The nested object permissions usage is carried over only when object data was
			// requested.
			if (request.ObjectData.Usage != RequestPartUsage.NotRequired)
				permissionsRequest.HostObjectDataRequest.SetPermissionsRequest(request.ObjectData.Request.Permissions.Usage);

			return Tuple.Create(folderReqWithoutPermissions, permissionsRequest);
		}

		internal static void SetPermissions(HostObjectVersionDataRequest request, ObjectVersionData otherData, ObjectVersionData permissions)
		{
			// Copies the permissions fetched by the permissions-only request onto the data fetched
			// by the other request.
			otherData.Permissions = permissions.Permissions;
		}

		internal static void SetPermissions(HostFolderDataRequest request, FolderData otherData, FolderData permissions)
		{
			otherData.Permissions = permissions.Permissions;
			// When object data was requested, its permissions are merged as well. If the other
			// data has no ObjectData, the one from the permissions result is taken whole.
			if (request.ObjectData.Usage != RequestPartUsage.NotRequired)
			{
				if (otherData.ObjectData == null)
					otherData.ObjectData = permissions.ObjectData;
				else
					otherData.ObjectData.Permissions = permissions.ObjectData.Permissions;
			}
		}

		static IEnumerable<Tuple<TIdentity, bool>> ProcessPermissions<TIdentity, TPermissionsCollection>(CallContext ctx, IEnumerable<TIdentity> identities, IEnumerable<TPermissionsCollection> permissionData, ObjectAccess requiredAccess, RepositoryConnectorContext context) where TPermissionsCollection : IEnumerable<Permissions>
		{
			// When no check is needed, every identity is allowed and permissions are never
			// converted.
			if (!NeedToEnsureAccess(ctx, requiredAccess, context))
				return identities.Select(i => Tuple.Create(i, true));

			var acls = MappingHelper.ConvertPermissionsToAcl(ctx, permissionData, context, true);

			// Identities and ACLs are paired by position, so the converted ACLs must come back in
			// the same order and count as the identities.
			var zippedValues = identities.Zip(acls, (identity, objectAcl) => new { identity, objectAcl });

			var result = new List<Tuple<TIdentity, bool>>();

			foreach (var identityWithAcl in zippedValues)
			{
				// The server's answer for each ACL is the only deciding factor for the given
				// access level.
				var requestUserIsAllowed = context.ServerAccess.CheckObjectAccess(ctx.CallInformation, identityWithAcl.objectAcl, requiredAccess);
				result.Add(Tuple.Create(identityWithAcl.identity, requestUserIsAllowed));
			}

			return result;
		}

		static bool GetIsDeletedOrDefault(this ObjectVersionData objectVersionData)
		{
			// Null data or missing version info counts as not deleted.
			if (objectVersionData == null)
				return false;
			if (objectVersionData.ObjectVersionInfo == null)
				return false;

			return objectVersionData.ObjectVersionInfo.GetIsDeleted();
		}
	}
}
