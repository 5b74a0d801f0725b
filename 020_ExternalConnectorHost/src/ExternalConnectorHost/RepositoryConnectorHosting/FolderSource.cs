using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CyviRel.Common.Types.Acl;
using CyviRel.ExternalConnectorHost.GroundLink;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.Extensibility;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;

using ES = CyviRel.ExternalConnectorHost.ErrorStrings;
using AL = CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.AuthorizationHelper;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
  /// <summary>
  /// Provides methods for communicating with an external repository that provides folder contents.
  /// </summary>
  public static class FolderSourceHelper
  {
    private enum VerifyVisiblityBehaviour
    {
      DoNotVerify,
      Verify
    }

    private class FolderContentsByIdentity
    {
      public Dictionary<ObjectVersionIdentity, ObjectVersionData> Objects { get; private set; }
      public Dictionary<FolderIdentity, FolderData> Folders { get; private set; }

      public FolderContentsByIdentity(FolderContents contents)
      {
        this.Objects = contents.Objects.ToDictionary(key => key.Identity, value => value);
        this.Folders = contents.Folders.ToDictionary(key => key.Identity, value => value);
      }
    }

    /// <summary>
    /// Gets object versions and related permissions.
    /// </summary>
    /// <param name="ctx">The user context, if any.</param>
    /// <param name="folderIdentity">The folder.</param>
    /// <param name="context">The connector context.</param>
    /// <returns>The object versions of the folder.</returns>
    internal static FolderContents GetFolderContentsAndCheckAccess
    (
      CallContext ctx,
      FolderIdentity folderIdentity,
      HostFolderContentsRequest folderContentsRequest,
      HostObjectVersionDataRequest objectDataRequest,
      HostFolderDataRequest folderDataRequest,
      RepositoryConnectorContext context
    )
    {
      bool otherRequestingEnoughRights = AuthorizationHelper.NeedToEnsureAccess(ctx, ObjectAccess.Read, context);

      if (otherRequestingEnoughRights)
      {
        EnsureFolderAccess(ctx, new[] { folderIdentity }, ObjectAccess.Read, context);
      }

      bool hideObjectPermission = objectDataRequest.Permissions.Usage == RequestPartUsage.ReturnForbidden;
      bool hideFolderPermission = folderDataRequest.Permissions.Usage == RequestPartUsage.ReturnForbidden;

      bool needEnsureAccessForContents = otherRequestingEnoughRights && context.Declaration.Target.AclOptions.EnforceAclsForFolderContents;
      if (needEnsureAccessForContents)
      {
        objectDataRequest = AuthorizationHelper.PrepareForAccessCheck(ctx, objectDataRequest, context);
        folderDataRequest = AuthorizationHelper.PrepareForAccessCheck(ctx, folderDataRequest, context);
      }

      var contents = GetFolderContents(folderIdentity, folderContentsRequest, objectDataRequest, folderDataRequest, context);

      if
      (
        context.ObjectFilter.NeedToEnsureFilterForObjects
        (
          from obj in contents.Objects
          select obj.Identity
        )
      )
      {
        //Exclude the objects the filter hides.
        var intern = new FolderContents();
        foreach (var o in contents.Objects)
        {
          if (!context.ObjectFilter.ShouldObjectBeExcluded(o))
            intern.Objects.Add(o);
        }
        foreach (var f in contents.Folders)
        {
          intern.Folders.Add(f);
        }
        contents = intern;
      }

      if (needEnsureAccessForContents)
      {
        var intern = new FolderContents();
        foreach (var o in AuthorizationHelper.DoAccessCheck(ctx, contents.Objects, context))
        {
          if (hideObjectPermission)
            o.Permissions = null;
          intern.Objects.Add(o);
        }
        foreach (var f in AuthorizationHelper.DoAccessCheck(ctx, contents.Folders, context))
        {
          if (hideFolderPermission)
            f.Permissions = null;
          intern.Folders.Add(f);
        }
        contents = intern;
      }

      return contents;
    }

    /// <summary>
    /// Gets folder data.
    /// </summary>
    /// <param name="ctx">The user context, if any.</param>
    /// <param name="itemIds">The IDs of the folders to fetch.</param>
    /// <param name="request">The request definition.</param>
    /// <param name="context">The connector context.</param>
    /// <returns></returns>
    internal static IEnumerable<FolderDataResponse> GetFolderDataAndCheckAccess
    (
      CallContext ctx,
      IEnumerable<FolderIdentity> itemIds,
      HostFolderDataRequest request,
      RepositoryConnectorContext context
    )
    {
      if (!context.Declaration.Target.DebugOptions.TreatAllErrorsAsGeneric)
      {
        return GetFolderDataAndCheckAccessPrivate(ctx, itemIds, request, context);
      }
      else
      {
        return ErrorHelper.ConvertErrorsTo
        (
          GetFolderDataAndCheckAccessPrivate(ctx, itemIds, request, context),
          ErrorType.Generic,
          ResponseFactory.FolderDataResponse
        );
      }
    }

    private static IEnumerable<FolderDataResponse> GetFolderDataAndCheckAccessPrivate
    (
      CallContext ctx,
      IEnumerable<FolderIdentity> itemIds,
      HostFolderDataRequest request,
      RepositoryConnectorContext context
    )
    {
      // Need to hide permissions from the user?
      var permissionsIgnored =
        request.Permissions.Usage == RequestPartUsage.ReturnForbidden;

      // We will need to authenticate the user eventually
      var needToCheckPermission = AuthorizationHelper.NeedToEnsureAccess(ctx, ObjectAccess.Read, context);
      if (needToCheckPermission)
      {
        // Ask security layer for permissions, not value layer
        request = AuthorizationHelper.PrepareForAccessCheck(ctx, request, context);
      }

      // Fetch the folder data
      var responses = GetFolderData
        (itemIds, request, context);

      // Finally, check if the user has rights to see the given item
      if (needToCheckPermission)
      {
        // If we do the access check, handle all the done checks and
        // return just the passed ones
        foreach (var passed in AuthorizationHelper.DoAccessCheck(ctx, responses, context))
        {
          // Hide the permissions if we should
          if (permissionsIgnored && passed.Successful)
            passed.Result.Permissions = null;
          // An item that the user has rights to: add to the list
          yield return passed;
        }
      }
      else
      {
        foreach (var response in responses)
        {
          yield return response;
        }
      }
    }

    #region Private

    /// <summary>
    /// Gets folder contents based on the given information.
    /// </summary>
    /// <param name="folderIdentity">The folder.</param>
    /// <param name="context">The connector context.</param>
    /// <returns>The object versions and possibly other data of the folder.</returns>
    private static FolderContents GetFolderContents
    (
        FolderIdentity              folderIdentity,
        HostFolderContentsRequest   folderContentsRequest,
        HostObjectVersionDataRequest objectDataRequest,
        HostFolderDataRequest       folderDataRequest,
        RepositoryConnectorContext  context
    )
    {
      // Permissions are fetched separately when a dedicated context is used for them
      if
      (
        context.UseDedicatedContextForPermissions
        && 
        (objectDataRequest.PermissionsRequired || folderDataRequest.PermissionsRequired)
      )
      {
        return GetFolderContentsAndPermissionsSeparately
        (
          folderIdentity,
          folderContentsRequest,
          objectDataRequest,
          folderDataRequest,
          context
        );
      }
      return GetFolderContents(folderIdentity, folderContentsRequest, objectDataRequest, folderDataRequest, context.AcquireFolderSource());
    }

    /// <summary>
    /// Gets folder data.
    /// </summary>
    /// <param name="itemIds">The IDs of the items to fetch.</param>
    /// <param name="request">The request definition.</param>
    /// <param name="context">The connector context.</param>
    private static IEnumerable<FolderDataResponse> GetFolderData
      (IEnumerable<FolderIdentity> itemIds, HostFolderDataRequest request, RepositoryConnectorContext context)
    {
      if (context.UseDedicatedContextForPermissions && request.PermissionsRequired)
      {
        return GetFolderDataAndPermissionsSeparately(itemIds, request, context);
      }
      return GetFolderData(itemIds, request, VerifyVisiblityBehaviour.DoNotVerify, context.AcquireFolderSource());
    }

    /// <summary>
    /// Makes sure the connector is able to access the given folders.
    /// </summary>
    /// <param name="ids">The identifiers of the folders.</param>
    /// <param name="requiredAccess">The required access.</param>
    /// <param name="context">The context.</param>
    private static void EnsureFolderAccess
      (CallContext ctx, IEnumerable<FolderIdentity> ids, ObjectAccess requiredAccess, RepositoryConnectorContext context)
    {
      if (!AuthorizationHelper.NeedToEnsureAccess(ctx, requiredAccess, context))
        return;

      // Make sure the source is there
      context.AcquireFolderSource();

      // A request for the folder data, only with permissions
      HostFolderDataRequest request = new HostFolderDataRequest(context.Declaration.Target)
        .SetPermissionsRequest(RequestPartUsage.InputOutput);

      // Do the request, ensuring that no errors were returned
      ErrorHelper.ThrowIfFailed(
        GetFolderDataAndCheckAccess (ctx, ids.ToList(), request, context), 
        requiredAccess, 
        ErrorHelper.OnError.AlwaysThrow
      );
    }

    private static FolderContents GetFolderContentsAndPermissionsSeparately
    (
        FolderIdentity              folderIdentity,
        HostFolderContentsRequest   folderContentsRequest,
        HostObjectVersionDataRequest   objectDataRequest,
        HostFolderDataRequest       folderDataRequest,
        RepositoryConnectorContext  context
    )
    {
      // Divide request to the data and the permissions
      var objectRequests = AuthorizationHelper.SeparatePermissionsRequest(objectDataRequest);
      var folderRequests = AuthorizationHelper.SeparatePermissionsRequest(folderDataRequest);

      FolderContents resultFolderContents;
      FolderContentsByIdentity permissionsFolderContents;

      using (var permissionsContext = context.CreateContextForFetchingPermissions())
      {
        // Fetch both the folder contents and the permissions simultaneously
        var hostingTask = Task.Run
        (
          () =>
            GetFolderContents
            (
              folderIdentity, 
              folderContentsRequest, 
              objectRequests.Item1, 
              folderRequests.Item1, 
              context.AcquireFolderSource()
            )
        );

        var permissionsTask =
          Task.Run
          (
            () => 
              new FolderContentsByIdentity
              (
                GetFolderContents
                (
                  folderIdentity, 
                  folderContentsRequest, 
                  objectRequests.Item2, 
                  folderRequests.Item2, 
                  permissionsContext.AcquireFolderSource()
                )
              )
          )
          .ConvertAuthenticationFailureToAccessDenied(ES.AuthenticatingPermissionsContextFailed);

        try
        {
          // Wait for the contents and the permissions
          Task.WaitAll(hostingTask, permissionsTask);
        }
        catch (AggregateException ax)
        {
          if (ax.InnerExceptions.Count == 1)
          {
            throw new ConnectorException
            (
              AggregateConnectorException.ParseErrorType(ax), 
              "", 
              ax.InnerException
            );
          }
          else
          {
            throw new AggregateConnectorException(ax);
          }
        }

        // And results <3
        resultFolderContents = hostingTask.Result;
        permissionsFolderContents = permissionsTask.Result;

        permissionsContext.Close();
      }

      var ignoredObjects = new HashSet<ObjectVersionIdentity>();
      foreach (var obj in resultFolderContents.Objects)
      {
        ObjectVersionData version;
        if (permissionsFolderContents.Objects.TryGetValue(obj.Identity, out version))
        {
          AL.SetPermissions(objectDataRequest, obj, version);
        }
        else
        {
          // Here is an interesting question: should we fail if the external repo messes up? We could pretend that the object can't be seen instead, 
          // which would have the same end result: frowning and confused users. 
          if (context.Declaration.Target.DebugOptions.ReportMissingPermissionsWhenRetrievingFolderContents)
            context.Host.ApplicationHost.ErrorReporter.ReportError
            (
              context.Host.GetConnectionFullNameAndId(context.ConnectionId),
              string.Format(ES.ObjectPermissionsMissingWhenFetchingFolderContents, obj.Identity, folderIdentity)
            );
          ignoredObjects.Add(obj.Identity);
        }
      }

      var ignoredFolders = new HashSet<FolderIdentity>();
      foreach (var folder in resultFolderContents.Folders)
      {
        FolderData folderResponse;
        if (permissionsFolderContents.Folders.TryGetValue(folder.Identity, out folderResponse))
        {
          AL.SetPermissions(folderDataRequest, folder, folderResponse);
        }
        else
        {
          if (context.Declaration.Target.DebugOptions.ReportMissingPermissionsWhenRetrievingFolderContents)
            context.Host.ApplicationHost.ErrorReporter.ReportError
            (
              context.Host.GetConnectionFullNameAndId(context.ConnectionId),
              string.Format(ES.FolderPermissionsMissingWhenFetchingFolderContents, folder.Identity, folderIdentity)
            );
          ignoredFolders.Add(folder.Identity);
        }
      }

      // If there were objects or folders where we couldn't find the permissions, they were suppressed
      if (ignoredObjects.Any() || ignoredFolders.Any())
      {
        var remainingObjects = resultFolderContents.Objects.Where
        (
          o => !ignoredObjects.Contains(o.Identity)
        );

        var remainingFolders = resultFolderContents.Folders.Where
        (
          f => !ignoredFolders.Contains(f.Identity)
        );

        resultFolderContents = new FolderContents
        (
          remainingObjects,
          remainingFolders
        );
      }

      return resultFolderContents;
    }

    /// <summary>
    /// Gets folder data with the related permissions.
    /// </summary>
    /// <param name="itemIds">The IDs of the folders.</param>
    /// <param name="request">The request definition.</param>
    /// <param name="context">The connector context.</param>
    private static IEnumerable<FolderDataResponse> GetFolderDataAndPermissionsSeparately
    (
        IEnumerable<FolderIdentity> itemIds,
        HostFolderDataRequest request,
        RepositoryConnectorContext context
    )
    {
      // Divide request to the data and the permissions
      var requests = AuthorizationHelper.SeparatePermissionsRequest(request);

      List<FolderDataResponse> resultFolderData;
      Dictionary<FolderIdentity, FolderDataResponse> permissionsByIdentity;

      using (var permissionsContext = context.CreateContextForFetchingPermissions())
      {
        // Fetch both the folder data and the permissions simultaneously
        var hostingTask =
          Task.Run(() => GetFolderData(itemIds, requests.Item1, VerifyVisiblityBehaviour.Verify,context.AcquireFolderSource()).ToList());

        var permissionsTask =
          Task.Run
          (
            () => GetFolderData(itemIds, requests.Item2, VerifyVisiblityBehaviour.DoNotVerify, permissionsContext.AcquireFolderSource())
                  .ToDictionary(key => key.RequestedIdentity, value => value)
          )
          .ConvertAuthenticationFailureToAccessDenied(ES.AuthenticatingPermissionsContextFailed);

        try
        {
          // Wait for the data and the permissions
          Task.WaitAll(hostingTask, permissionsTask);
        }
        catch (AggregateException ax)
        {
          if (ax.InnerExceptions.Count == 1)
          {
            throw new ConnectorException
            (
              AggregateConnectorException.ParseErrorType(ax), 
              "", 
              ax.InnerException
            );
          }
          else
          {
            throw new AggregateConnectorException(ax);
          }
        }

        // And results <3
        resultFolderData = hostingTask.Result;
        permissionsByIdentity = permissionsTask.Result;

        permissionsContext.Close();
      }

      foreach (var responseData in resultFolderData)
      {
        FolderDataResponse responseWithPermissions;
        if (!permissionsByIdentity.TryGetValue(responseData.RequestedIdentity, out responseWithPermissions))
        {
          context.Host.ApplicationHost.ErrorReporter.ReportError
          (
            context.Host.GetConnectionFullNameAndId(context.ConnectionId),
            string.Format(ES.FolderPermissionsMissingWhenFetchingFolders, responseData.RequestedIdentity)
          );
          // Here is an interesting question: should we fail if the external repo messes up? We could pretend that the object can't be seen instead, 
          // which would have the same end result: frowning and confused users. 
          responseWithPermissions = new FolderDataResponse
            (
              responseData.RequestedIdentity, new ErrorInfo(ErrorType.AccessDenied, string.Format(ES.NoAccessToFolder, responseData.RequestedIdentity))
            );
        }

        // Now, if either of the responses is an error (we don't care which one),
        // we return one of the errors and forget about the rest
        var responseError = responseData.Successful ? responseWithPermissions.Error : responseData.Error;
        if (responseError != null)
        {
          yield return new FolderDataResponse(responseData.RequestedIdentity, responseError);
        }
        else
        {
          // Set the permissions and return
          AL.SetPermissions(request, responseData.Result, responseWithPermissions.Result);
          yield return responseData;
        }
      }
    }

    private static FolderContents GetFolderContents
    (
        FolderIdentity                  folderIdentity,
        HostFolderContentsRequest       folderContentsRequest,
        HostObjectVersionDataRequest       objectDataRequest,
        HostFolderDataRequest           folderDataRequest,
        IFolderSource                      session
    )
    {
      return RemoteCallControl.Extended
      (
        (() =>
          session.GetFolderContents
          (
            folderIdentity, 
            folderContentsRequest, 
            objectDataRequest,
            folderDataRequest
          )));
    }

    private static IEnumerable<FolderDataResponse> GetFolderData
    (
        IEnumerable<FolderIdentity> itemIds,
        HostFolderDataRequest       request,
        VerifyVisiblityBehaviour    visibilityRequirement,
        IFolderSource                  session
    )
    {
      if (request.HasRequestedData)
      {
        // Get the permissions with the folder data request (we know that it has no content with the ReturnForbidden semantic)
        foreach (var r in session.GetFolderData(itemIds.ToReadOnlyList(), request))
          yield return r;
      }
      else
      {
        // Ensure object access only if required
        if (visibilityRequirement == VerifyVisiblityBehaviour.Verify)
        {
          // Fetch only the info (CDLRV avoid the rights check, permissions would return only info anyway).
          var infoRequest = HostFolderDataRequest.CreateEmpty
          (
            request, 
            HostFolderDataRequest.ObjectDataRequestCopyBehaviour.PreservePermissionsOnly
          );
          infoRequest.SetFolderInfoRequest(RequestPartUsage.InputOutput);

          // Loop over the results and return
          foreach (var r in session.GetFolderData(itemIds.ToReadOnlyList(), infoRequest))
            yield return r;
        }
        else
        {
          foreach (var id in itemIds.Select(id => new FolderDataResponse(id, new FolderData(id))))
            yield return id;
        }
      }
    }

    #endregion Private
  }
}
