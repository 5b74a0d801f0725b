using CyviRel.Common.Types;
using Acl = CyviRel.Common.Types.Acl;
using PropertyValueCollection = CyviRel.Common.Types.PropertyValueCollection;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Extensibility.Terminologies;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.ApplicationServiceHosts;
using CyviRel.ExternalConnectorHost.GroundLink;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache;
using CyviRel.ExternalConnectorHost.TerminologyProviderHosting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Hosts the external connector interfaces.
    /// 
    /// This class is cross-appdomain, so we need to handle any interaction between domains and errors carefully.
    /// </summary>
    public sealed class RepositoryConnectorHost
        : MarshalByRefObject, IServiceHost, IDisposable
    {
        /// <summary>
        /// The content indexers, one per connection.
        /// </summary>
        private ContentIndexerCollection contentIndexers;

        /// <summary>
        /// Object for tracking the count of and access to objects open through special connector methods.
        /// </summary>
        private ObjectTracker objectTracker;

        /// <summary>
        /// The token source for stopping the connector host.
        /// </summary>
        private CancellationTokenSource stop;

        /// <summary>
        /// Stores our event handling.
        /// </summary>
        private RepositoryConnectorHostEvents events;

        /// <summary>
        /// The (external) connections we are using.
        /// </summary>
        private ConnectionCache connections;

        /// <summary>
        /// Whether <see cref="Dispose(bool)"/> has been called.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Returns whether this service object is supported by this service host.
        /// </summary>
        internal static bool IsRecognizableService(IService service)
        {
            // This host supports only repository connector services.
            return service is IRepositoryConnectorService;
        }

        /// <summary>
        /// CElls security API to check access to an object based on the fixed permissions declared in the extension.
        /// </summary>
        /// <param name="ctx">The current call.</param>
        /// <param name="context">The context object of the current connection.</param>
        /// <param name="requiredAccess">The access to be checked.</param>
        /// <returns>True when access is granted to the object.</returns>
        /// <exception cref="ArgumentException">The connection does not use a named access control list.</exception>
        internal static bool CheckPermissionsAgainstFixedPermissions(CallContext ctx, RepositoryConnectorContext context, Acl.ObjectAccess requiredAccess)
        {
            var aclOptions = context.Declaration.Target.AclOptions;
            if (aclOptions.NamedAclUsage != NamedAclUsage.FromNamedAcl ||
                !aclOptions.NamedAclId.HasValue)
            {
                throw new ArgumentException(ErrorStrings.UseCyviRelACLs);
            }

            var permissions = context.ServerAccess.GetNaclAsAccessControlList(aclOptions.NamedAclId.Value);
            return context.ServerAccess.CheckObjectAccess(ctx.CallInformation, permissions, requiredAccess);
        }

        /// <summary>
        /// The native converter.  Must not release any COM references.
        /// </summary>
        internal INativeConverter NativeConverter { get; set; }

        // Do not provide any other access to the vault.
        // Any vault-related operation added here needs to be separately
        // implemented in ServerVaultDataAccess.

        // Do not provide any other methods to this interface either.
        // Anything here must do proper thread access and exception handling.
        // The only thread-safe members are MarshalByRefObject methods, and properties
        // that were obtained after those calls.

        /// <summary>
        /// Provides server-side vault data access for the extension.
        /// </summary>
        public IServerVaultDataAccess ServerVaultDataAccess => ApplicationHost.ServerVaultDataAccess;

        /// <summary>
        /// A scope object for extension domain admin vault calls.
        /// </summary>
        private ContextScopeFactory Scope { get; set; }

        /// <summary>
        /// The token source for stopping the connector host.
        /// </summary>
        internal CancellationToken StopToken => this.stop.Token;

        /// <summary>
        /// Tracks the events used by the host and the extensions.
        /// </summary>
        public RepositoryConnectorHostEvents Events => this.events;

        /// <summary>
        /// Obtains the connection events instance for a specific external system.
        /// </summary>
        /// <param name="externalRepositoryName">The name of the external system.</param>
        /// <returns>The events instance.</returns>
        public ConnectionEvents ConnectionEvents(string externalRepositoryName)
        {
            // Not locking here since we do not expect connections to change during operations anyway.
            return this.events.ForSystem(externalRepositoryName);
        }

        /// <summary>
        /// The application host used by this connector host instance.
        /// </summary>
        public ApplicationHost ApplicationHost { get; private set; }

        /// <summary>
        /// Creates the connector host.
        /// </summary>
        public RepositoryConnectorHost(ApplicationHost applicationHost)
        {
            this.ApplicationHost = applicationHost;
        }

        /// <summary>
        /// Starts the repository connector host.
        /// </summary>
        /// <param name="adminVault">The temporary administrative vault object (only for looking up apps).</param>
        /// <param name="nativeConverter">Native object converter.</param>
        /// <param name="domainMap">Domain map instance for keeping track of extension domains.</param>
        /// <param name="factoryServices">Repository connector factory service collection.</param> 
        public void Start(MFilesAPI.Vault adminVault, INativeConverter nativeConverter, IRemoteDomainMap domainMap, IEnumerable<Tuple<VaultApplicationInfo, RemoteRef<IService>>> factoryServices)
        {
            if (null != this.stop)
            {
                this.stop.Dispose();
            }

            this.stop = new CancellationTokenSource();

            this.NativeConverter = nativeConverter;
            this.events = new RepositoryConnectorHostEvents(this);

            this.objectTracker = new ObjectTracker();
            this.Scope = new ContextScopeFactory(this, this.ServerVaultDataAccess, this.objectTracker);
            this.contentIndexers = new ContentIndexerCollection(this, this.ServerVaultDataAccess);
            this.connections = new ConnectionCache(this, contentIndexers, objectTracker, domainMap);

            foreach(var service in factoryServices)
            {
                this.CreateConnectionsFromService(adminVault, service.Item2, service.Item1);
            }
        }

        /// <summary>
        /// Get all connection instances.
        /// </summary>
        /// <returns>All known connections.</returns>
        public Dictionary<string, RepositoryConnection> GetConnections() => this.connections.GetRepositoryConnections();

        /// <summary>
        /// Gets the number of connections.
        /// 
        /// Note: This method can cause connections to be invalidated if their count is outdated.
        /// 
        /// </summary>
        /// <returns>The number of connections the factory can generate in total.</returns>
        public int GetConnectionCount() => this.connections.GetConnectionCount();

        /// <summary>
        /// Invokes <see cref="ConnectionCache.TryGetConnection(string,out StoredConnection)"/> from separate appdomain.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="connection"></param>
        /// <returns>See <see cref="ConnectionCache.TryGetConnection(string, out StoredConnection)"/>.</returns>
        public bool TryGetConnection(string connectionId, out StoredConnection connection)
            => this.connections.TryGetConnection(connectionId, out connection);

        /// <summary>
        /// Invokes ConnectionStatus from separate appdomain.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns>See <see cref="ConnectionStatus"/>.</returns>
        public ConnectionStatus GetConnectionStatus(string connectionId)
            => this.connections.GetConnectionStatus(connectionId);

        /// <summary>
        /// Invokes <see cref="ConnectionCache.GetConnection(string, bool)"/> from separate appdomain.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns></returns>
        public StoredConnection GetConnection(string connectionId)
            => connections.GetConnection(connectionId, true);

        /// <summary>
        /// Gets the full name (and id) of a connection, or its ID if the full name is not available.
        /// </summary>
        /// <param name="connectionId">The connection.</param>
        /// <returns>The full name (and id) of a connection, or its ID if the full name is not available.</returns>
        public string GetConnectionFullNameAndId(string connectionId)
        {
            StoredConnection connection = null;
            try
            {
                connection = this.connections.GetConnection(connectionId, throwExceptionIfNotFound: false);
            }
            catch
            {
                connection = null;
            }

            if (null != connection)
            {
                return connection.GetConnectionFullNameAndId();
            }

            return connectionId;
        }

        /// <summary>
        /// Signals that the connector host must be stopped promptly.
        /// 
        /// Tries to cancel most operations.
        /// </summary>
        public void PrepareToStop()
        {
            this.stop.Cancel();
        }

        /// <summary>
        /// Stops the repository connector host.
        /// </summary>
        /// <param name="permanentVault">The server-side vault object for a permanent logged in user.</param>
        public void Stop(MFilesAPI.Vault permanentVault)
        {
            // Signal everything to cancel.
            this.stop.Cancel();

            var configFilesNamedValueName = "M-Files.Configuration.ConnectorDomains";
            var value = permanentVault.NamedValueStorageOperations.GetNamedValues(MFilesAPI.MFNamedValueType.MFSystemAdminConfiguration, configFilesNamedValueName);
            permanentVault.NamedValueStorageOperations.RemoveNamedValues(MFilesAPI.MFNamedValueType.MFSystemAdminConfiguration, configFilesNamedValueName, value.Names);
        }


        /// <summary>
        /// Creates a call context with connection-specific settings.
        /// </summary>
        /// <param name="information">Information about the operation from the core server.</param>
        /// <returns>Call context.</returns>
        public CallContext CreateCallContext(CallInformation information)
            => new CallContext(information, ServerVaultDataAccess);

        /// <summary>
        /// Gets the folder contents.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="folderId">Folder to query.</param>
        /// <param name="limit">Limit result size.</param>
        /// <returns>The folder contents.</returns>
        public CyviRel.Common.Types.FolderContents GetFolderContents(CallContext ctx, ExternalRepositoryID folderId, int limit)
        {
            return Scope.ForSystem(ctx, folderId.RepositoryConnectionId, null, DenyUserInteraction.No, (context) =>
            {
                var folderIdentity = folderId.ToFolderIdentity();
                var folderContents = GetFolderContents(ctx, context, folderIdentity, limit);

                // Find out where the folder is located so that we can construct paths
                var location = context.AcquireFolderSource().GetFoldersAsLocations(new List<FolderIdentity> { folderIdentity }).Single();

                var results = new CyviRel.Common.Types.FolderContents();
                var objects = new List<ObjectVersionDataResponse>();
                
                var folders = limit == 0 ? folderContents.Folders.ToList() : folderContents.Folders.Take(limit).ToList();
                var objectVersions = limit == 0 ? folderContents.Objects.ToList() : folderContents.Objects.Take(limit).ToList();

                // Add results
                foreach (var folder in MappingHelper.ConvertExternalViews(ctx, folders, location, context))
                {
                    results.ExternalViewFolders.Add(folder);
                }
                foreach (var item in objectVersions)
                {
                    Validation.AssertValidity(item);

                    if (null == item.ObjectVersionInfo)
                    {
                        throw new NullReferenceException();
                    }

                    // Check that we may even query the object
                    if (ctx.CallInformation.UserCanSeeDeletedObjects || !item.ObjectVersionInfo.GetIsDeleted())
                    {
                        SearchResultsItem mappedItem = MappingHelper.ConvertExternalObjectToSearchResultItem(item.ObjectVersionInfo, true, context);

                        if (null != mappedItem)
                        {
                            results.Objects.Add(mappedItem);
                            objects.Add(new ObjectVersionDataResponse(item.Identity, item));
                        }
                    }
                }

                Events.RaiseObjectEventsFromObjectVersionDataResponse(context, new ConnectorOperationResultForEvents<ObjectVersionDataResponse>(new OperationContextForEvents(ConnectorOperationForEvents.GetFolderContents), objects));

                return results;
            });
        }

        /// <summary>
        /// Gets the properties of a set of objects.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <param name="propertyIds">The ids of the properties to return.</param>
        /// <param name="denyUserInteraction">Whether to block interactive authentication.</param>
        /// <param name="allowIncompleteObjectProperties">If <c>true</c>, exact results are not needed; value is deferred.</param>
        /// <returns>The external objects.</returns>
        public IEnumerable<PropertyValueCollection> GetObjectProperties(
            CallContext ctx, ObjVerCollection objVers, IList<int> propertyIds, bool denyUserInteraction, bool allowIncompleteObjectProperties)
        {
            if (CanGetPropertiesLocally(propertyIds))
            {
                return Scope.ForLocalProcessingOfObjectsBySystem(ctx, objVers, OperationPreconditions.None, denyUserInteraction ? DenyUserInteraction.Yes : DenyUserInteraction.No,
                    (IEnumerable<ObjVer> result, RepositoryConnectorContext context) =>
                {
                    allowIncompleteObjectProperties &= !context.Declaration.Target.DebugOptions.ShowErrorsInsteadOfIncompleteMetadata;

                    var rootIconId = this.GetIconId(context.ConnectionId);
                    return result.Select<ObjVer, PropertyValueCollection>(obj =>
                    {
                        PropertyValueCollection col = new PropertyValueCollection();
                        col.Add(ObjectBaseProperties.GetRepositoryInformation(context.ConnectionId, context.Declaration.Target.DisplayName, rootIconId));
                        return col;
                    });
                },
                (IEnumerable<ObjVer> ids) =>
                {
                    if (allowIncompleteObjectProperties)
                    {
                        return ids.Select(id => MappingHelper.MapErrorToCyviRelIncompleteProperties());
                    }

                    return null;
                });
            }
            else
            {
                var specialOperation = OperationPreconditions.None;

                return Scope.ForObjectIdentifiersBySystem(ctx, objVers, specialOperation,
                    LocationRequired.Yes, denyUserInteraction ? DenyUserInteraction.Yes : DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData),
                    (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                    {
                        allowIncompleteObjectProperties &= !context.Declaration.Target.DebugOptions.ShowErrorsInsteadOfIncompleteMetadata;

                        return GetObjectInfoAndPropertiesFromSingleProvider(ids.ToList(),
                            propertyIds, RequestPartUsage.Optional, context,
                            ctx).ToList();
                    },
                    (IEnumerable<ObjectVersionDataResponse> result, RepositoryConnectorContext context) =>
                    {
                        // Never fail the operation just because a single object fails.
                        return MappingHelper.MapExternalPropertiesToCyviRelProperties(
                            ctx, context, result, allowIncompleteObjectProperties);
                    },
                    (IEnumerable<ObjVer> ids) =>
                    {
                        if (allowIncompleteObjectProperties)
                        {
                            return ids.Select<ObjVer, PropertyValueCollection>(id => MappingHelper.MapErrorToCyviRelIncompleteProperties());
                        }

                        return null;
                    });
            }
        }

        /// <summary>
        /// Gets the information about a set of objects.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <returns>The external objects.</returns>
        /// <exception cref="NotFoundException">Object version not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the object.</exception>
        public IEnumerable<ObjectVersionEx> GetObjectInfo(CallContext ctx, ObjVerCollection objVers)
        {
            return Scope.ForObjectIdentifiersBySystem(ctx, objVers, OperationPreconditions.None,
                LocationRequired.No, DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData),
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    // Create a request with only object info.
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                        .SetObjectInfoRequest(RequestPartUsage.Required);

                    return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, Acl.ObjectAccess.Read, context);
                },
                (IEnumerable<ObjectVersionDataResponse> results, RepositoryConnectorContext context) =>
                {
                    return results.Select<ObjectVersionDataResponse, SearchResultsItem>(r => MappingHelper.ConvertExternalObjectToSearchResultItem(r, true, context));
                }, null);
        }   // func GetObjectInfo

        /// <summary>
        /// Gets the object identities with latest versions.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <returns>The request result contains object identities.</returns>
        /// <exception cref="NotFoundException">Object version not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the object.</exception>
        public IEnumerable<ObjectVersionIdentity> GetObjectIdentitiesLatestVersions(CallContext ctx, ObjVerCollection objVers)
        {
            List<ObjectVersionIdentity> objectVersionIdentities = new List<ObjectVersionIdentity>();
            Scope.ForObjectIdentifiersBySystemNoReturn<ObjID, ObjectVersionIdentity>(ctx, objVers, OperationPreconditions.Read,
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    // Create a request with only object info.
                    var request = new HostObjectVersionDataRequest(
                        context.Declaration.Target,
                        context.MappedDeclaration.Types,
                        context.MappedDeclaration.Properties)
                        .SetObjectInfoRequest(RequestPartUsage.Required);

                    var objectDataResponses = ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request,
                        Acl.ObjectAccess.Read, context);

                    foreach (var objectDataResponse in objectDataResponses)
                    {
                        objectVersionIdentities.Add(objectDataResponse.Result.Identity);
                    }
                });
            return objectVersionIdentities;
        }

        /// <summary>
        /// Gets permissions of set of objects.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <returns>The request result contains access control lists.</returns>
        /// <exception cref="NotFoundException">Object version not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the object.</exception>
        public IEnumerable<AccessControlList> GetObjectPermissions(CallContext ctx, ObjVerCollection objVers)
        {
            return Scope.ForObjectIdentifiersBySystem(ctx, objVers, OperationPreconditions.None,
                LocationRequired.No, DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData),
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    // Create a request with only permissions.
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                        .SetPermissionsRequest(RequestPartUsage.Required);

                    return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, Acl.ObjectAccess.Read, context);
                },
                (IEnumerable<ObjectVersionDataResponse> results, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.ConvertPermissionsToAcl(ctx, results.Select(
                        (r) => r.Result?.Permissions), context, true);
                },
                null);
        }   // func GetObjectPermissions

        /// <summary>
        /// Gets external object data.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="requiredData">Required data to retrieve.</param>
        /// <param name="optionalData">Additional optional data to retrieve.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <returns>The external object data.</returns>
        /// <exception cref="NotFoundException">Object version not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the object.</exception>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public IEnumerable<ObjectVersionExWithProperties> GetObjectData(CallContext ctx,
            ObjectDataRequestFlags requiredData, ObjectDataRequestFlags optionalData,
            ObjVerCollection objVers)
        {
            LocationRequired locationRequired = ((requiredData.PropertyValuesRequested || optionalData.PropertyValuesRequested)
                ? LocationRequired.Yes
                : LocationRequired.No);

            return Scope.ForObjectIdentifiersBySystem(ctx, objVers, OperationPreconditions.None,
                locationRequired, DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData),
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target,
                        context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
                    if (requiredData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Optional);
                    }

                    if (requiredData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Required, null);
                    }
                    else if (optionalData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Optional, null);
                    }

                    if (requiredData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Optional);
                    }

                    if (LocationRequired.Yes == locationRequired)
                    {
                        request.SetLocationRequest(RequestPartUsage.Optional);
                    }

                    return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, Acl.ObjectAccess.Read, context);
                },
                (IEnumerable<ObjectVersionDataResponse> results, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.ConvertExternalObjectsToObjectVersionExWithProperties(ctx, context, results, requiredData, optionalData, ErrorHelper.OnError.AlwaysThrow).Select(r => r.Mapped);
                },
                null);
        }

        /// <summary>
        /// Gets external object data but doesn'r fail if one of the objects are missing/not visible.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="requiredData">Required data to retrieve.</param>
        /// <param name="optionalData">Additional optional data to retrieve.</param>
        /// <param name="denyUserInteraction">Whether to block interactive authentication.</param>
        /// <param name="objVers">Object versions to access.</param>
        /// <returns>The external object data or null if failed.</returns>
        /// <exception cref="NotFoundException">Object version not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the object.</exception>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public IEnumerable<ObjectVersionExWithProperties> GetObjectDataDoNotFail(CallContext ctx,
            ObjectDataRequestFlags requiredData, ObjectDataRequestFlags optionalData, bool denyUserInteraction,
            ObjVerCollection objVers)
        {
            LocationRequired locationRequired = ((requiredData.PropertyValuesRequested || optionalData.PropertyValuesRequested)
                ? LocationRequired.Yes
                : LocationRequired.No);

            return Scope.ForObjectIdentifiersBySystem(ctx, objVers, OperationPreconditions.None,
                locationRequired, denyUserInteraction ? DenyUserInteraction.Yes : DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData),
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target,
                        context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
                    if (requiredData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Optional);
                    }

                    if (requiredData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Required, null);
                    }
                    else if (optionalData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Optional, null);
                    }

                    if (requiredData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Optional);
                    }

                    if (LocationRequired.Yes == locationRequired)
                    {
                        request.SetLocationRequest(RequestPartUsage.Optional);
                    }

                    return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, Acl.ObjectAccess.Read, context);
                },
                (IEnumerable<ObjectVersionDataResponse> results, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.ConvertExternalObjectsToObjectVersionExWithProperties(ctx, context, results, requiredData, optionalData, ErrorHelper.OnError.ContinueWithNotFound).Select(r => r.Mapped);
                },
                (IEnumerable<ObjVer> ids) =>
                {
                    // This case only happens if the connection is no longer valid.
                    return ids.Select<ObjVer, ObjectVersionExWithProperties>(id => null);
                });
        }

        /// <summary>
        /// Checks if versions are visible to the user in the external repository and returns information to guide the visibility of the object versions in the vault.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="checkContext">Context in which the check is used.</param>
        /// <param name="objVers">Object versions to check.</param>
        /// <returns>Visibility of object versions in the same order and amount as they are given in the input.</returns>
        public IEnumerable<VersionVisibilityCheckResult> VerifyVersionVisibility(CallContext ctx, VersionVisibilityCheckContext checkContext, ObjVerCollection objVers)
        {
            return Scope.ForObjectIdentifiersBySystem<ObjVer, ObjectVersionIdentity, VersionVisibilityCheckResponse, VersionVisibilityCheckResult>(ctx, objVers,
                OperationPreconditions.None, LocationRequired.No, DenyUserInteraction.No, new OperationContextForEvents(ConnectorOperationForEvents.GetVersionVisibilityToUser),
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    return VerifyVersionVisibilityFromSingleProvider(ctx, checkContext, ids, context).ToList();
                },
                (IEnumerable<VersionVisibilityCheckResponse> result, RepositoryConnectorContext context) =>
                {
                    return result.Select((item) => item.GetAsCyviRelType(context));
                },
                null);
        }   // func VerifyVersionVisibility

        /// <summary>
        /// Checks whether the user may read the given file versions in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="fileVers">File versions to check.</param>
        /// <returns>Read access of the file versions in the same order as they are given in the input.</returns>
        public IEnumerable<bool> VerifyObjectFileVersionReadAccess(CallContext ctx, List<ObjFileVer> fileVers)
        {
            return Scope.ForObjectFilesSkipEvents<FileAccessCheckResponse, bool>(ctx, fileVers, OperationPreconditions.None,
                (RepositoryConnectorContext context, IReadOnlyCollection<ObjectFileVersionIdentity> ids) =>
                {
                    var initialResults = context.Session.GetFileReadAccessForUser(ids.ToList());

                    IEnumerable<FileAccessCheckResponse> results;
                    if (context.ObjectFilter.NeedToEnsureFilterForObjects(ids.Select(id => id.ObjectIdentity)))
                    {
                        // Objects hidden by the filter are reported as not readable.
                        results = context.ObjectFilter.ReplaceFilteredResponses<ObjectFileVersionIdentity, FileAccessCheckResponse>(ctx, context,
                            initialResults.Select(initialResult => new ObjectFilter.InitialResponseInfo<FileAccessCheckResponse>
                            {
                                ObjectVersionIdentity = Latest.ObjectVersionIdentity(initialResult.RequestedIdentity.ObjectIdentity),
                                InitialResponse = initialResult
                            }),
                            filteredResult => FileAccessCheckResponse.CreateReadDenied(filteredResult));
                    }
                    else
                    {
                        results = initialResults;
                    }

                    return results;
                },
                (RepositoryConnectorContext context, IEnumerable<FileAccessCheckResponse> result) =>
                {
                    return result.Select(r => r.ReadAccessAllowed);
                });
        }

        /// <summary>
        /// Finds the connections that are known but no longer exist.
        /// </summary>
        /// <param name="existingConnections">The connections that still exist.</param>
        /// <returns>The removed connections.</returns>
        public IEnumerable<string> FindRemovedConnections(HashSet<string> existingConnections)
            => this.connections.FindRemovedConnections(existingConnections);

        /// <summary>
        /// Invalidates a connection and optionally recreates it.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        /// <param name="serviceCbn">The repository connector service.</param>
        /// <param name="applicationContextCbn">The application context.</param>
        /// <param name="applicationGuid">The GUID of the owning application.</param>
        /// <param name="connectionId">The connection to invalidate.</param>
        /// <param name="recreate">Whether to recreate the connection.</param>
        public void InvalidateConnection(IOperationContext operationContext, IRepositoryConnectorService serviceCbn, IApplicationContext applicationContextCbn, Guid applicationGuid, string connectionId, bool recreate)
        {
            this.connections.InvalidateConnection(operationContext, serviceCbn, applicationContextCbn, applicationGuid, connectionId, recreate);
        }

        /// <summary>
        /// Gets file download information.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="fileVersion">File to query.</param>
        /// <returns>The file download details.</returns>
        /// <exception cref="NotFoundException">File not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the file.</exception>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public DownloadSession DownloadFile(CallContext ctx,
            ObjFileVer fileVersion)
        {
            return Scope.ForObjectFileSkipEvents<DownloadSession, DownloadSession>(ctx, fileVersion, OperationPreconditions.Read,
                (RepositoryConnectorContext context) =>
                {
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target,
                        context.MappedDeclaration.Types, context.MappedDeclaration.Properties).SetObjectInfoRequest(RequestPartUsage.Required);

                    var objectIdentity = fileVersion.ObjId.ToIdentity(false);
                    var fileVersionIdentity = fileVersion.FileVer.ToIdentity();

                    var result = context.Session.DownloadFile(objectIdentity, fileVersionIdentity, request.ObjectVersionInfo);

                    return new DownloadSession(context.Detach(), this.StopToken, result, this.objectTracker);
                },
                (RepositoryConnectorContext context, DownloadSession downloadSession) =>
                {
                    return downloadSession;
                });
        }

        /// <summary>
        /// Gets file download information specifically for use by indexing.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="fileVersion">File to query.</param>
        /// <param name="isPlaintext">Whether the content is plaintext.</param>
        /// <returns>The file download details.</returns>
        /// <exception cref="NotFoundException">File not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">Service account can't see the file.</exception>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public DownloadSession DownloadFileForIndexing(CallContext ctx, ObjFileVer fileVersion, ref Boolean isPlaintext)
        {
            isPlaintext = false;
            return DownloadFile(ctx, fileVersion);
        }

        /// <summary>
        /// Uploads a file to the external service.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objVer">Target object version.</param>
        /// <param name="file">File attributes.</param>
        /// <returns>The file upload session object.</returns>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public UploadSession UploadFile(CallContext ctx, ObjVer objVer, ObjectFile file)
        {
            return Scope.ForObjectSkipEvents<ObjVer, UploadSession, UploadSession>(ctx, objVer, OperationPreconditions.Edit,
                (RepositoryConnectorContext context) =>
                {
                    var objectIdentity = objVer.ToIdentity();

                    var newUploadSession = new UploadSession(context.Detach(), this.StopToken, objectIdentity, objVer, file, this.stop);
                    newUploadSession.StartUpload();

                    return newUploadSession;
                },
                (RepositoryConnectorContext context, UploadSession uploadSession) =>
                {
                    return uploadSession;
                });
        }

        // Note: Do not validate objVers here because writing of the object in vault might succeed even if the external operation fails.
        // Instead the operation result should be declared so that M-Files core has a chance to replay the same operation later if it wishes.
        /// <summary>
        /// Marks objects for deletion in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objVers">Object versions affected.</param>
        /// <param name="destroyPermanently">Whether to destroy the objects permanently.</param>
        /// <param name="cancellable">Whether the core server allows the operation to be cancelled in the middle.</param>
        /// <param name="extObjectInfos">The further details about the results of the operation.</param>
        /// <param name="error">
        /// An error that occured when deleting some of the objects.
        /// This may contain <see cref="AllFailedException"/> for all failing object versions.
        /// </param>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public void DeleteObjects(CallContext ctx, ObjVerCollection objVers, bool destroyPermanently, bool cancellable, out IEnumerable<ExtObjectInfo> extObjectInfos, out Exception error)
        {
            var errorTrap = new ErrorTrap();
            extObjectInfos = Scope.ForObjectsBySystemUnordered(ctx, objVers, OperationPreconditions.Delete,
                new OperationContextForEvents(destroyPermanently ? ConnectorOperationForEvents.DestroyObjects : ConnectorOperationForEvents.DeleteObjects), (IEnumerable<ObjVer> ids, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Return null which causes the aggregator to skip the remaining operations.
                        return null;
                    }

                    var reconciler = context.AcquireObjectController();

                    var objectVersionIdentities = ids.Select(t => t.ToIdentity()).ToList();

                    ObjectOperationResult operationResult = null;
                    try
                    {
                        var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                            .SetObjectInfoRequest(RequestPartUsage.Required)
                            .SetPermissionsRequest(RequestPartUsage.Required)
                            .SetPropertiesRequest(RequestPartUsage.Required, null)
                            .SetLocationRequest(RequestPartUsage.Optional);
                        
                        if (destroyPermanently)
                        {
                            operationResult = reconciler.DestroyObjects(objectVersionIdentities, cancellable,
                                request);
                        }
                        else
                        {
                            operationResult = reconciler.DeleteObjects(objectVersionIdentities, cancellable,
                                request);
                        }

                        errorTrap.TrapError(operationResult.Exception);
                    }
                    catch (Exception e)
                    {
                        operationResult = new ObjectOperationResult(new List<UpdatedObjectVersionDataResponse>(), e);
                        errorTrap.TrapError(e);
                    }
                    return operationResult;
                },
                (ObjectOperationResult result, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Skipped remaining operations.
                        return new List<ExtObjectInfo>();
                    }

                    List<ExtObjectInfo> infos = null;

                    if (null != result && null != result.ObjectVersionData)
                    {
                        var requests = new ObjectDataRequestFlags
                        {
                            ObjectInfoRequested = true,
                            AclRequested = true
                        };

                        // Update the locations before, so we can make items.
                        EnsureLocationsAreSet(context, result.ObjectVersionData);

                        infos = MappingHelper.ConvertUpdateInfoToExtObjectInfo(ctx, result.ObjectVersionData.TrapErrors(errorTrap), context, requests).ToList();
                    }
                    else
                    {
                        infos = new List<ExtObjectInfo>();
                    }

                    return infos;
                });
            error = errorTrap.Error;
        }

        /// <summary>
        /// Restores objects that were marked for deletion in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objVers">Object versions affected.</param>
        /// <param name="cancellable">Whether the core server allows the operation to be cancelled in the middle.</param>
        /// <param name="extObjectInfos">The further details about the results of the operation.</param>
        /// <param name="error">
        /// An error that occured when undeleting some of the objects.
        /// This may contain <see cref="AllFailedException"/> for all failing object versions.
        /// </param>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public void UndeleteObjects(CallContext ctx, ObjVerCollection objVers, bool cancellable, out IEnumerable<ExtObjectInfo> extObjectInfos, out Exception error)
        {
            var errorTrap = new ErrorTrap();

            extObjectInfos = Scope.ForObjectsBySystemUnordered(ctx, objVers, OperationPreconditions.Edit, new OperationContextForEvents(ConnectorOperationForEvents.UndeleteObjects),
                (IEnumerable<ObjVer> ids, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Return null which causes the aggregator to skip the remaining operations.
                        return null;
                    }

                    var reconciler = context.AcquireObjectController();

                    var objectVersionIdentities = ids.Select(t => t.ToIdentity()).ToList();

                    ObjectOperationResult operationResult = null;

                    try
                    {
                        var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                            .SetObjectInfoRequest(RequestPartUsage.Required)
                            .SetPermissionsRequest(RequestPartUsage.Required)
                            .SetPropertiesRequest(RequestPartUsage.Required, null)
                            .SetLocationRequest(RequestPartUsage.Optional);

                        operationResult = reconciler.UndeleteObjects(objectVersionIdentities, cancellable, request);
                        errorTrap.TrapError(operationResult.Exception);
                    }
                    catch (Exception e)
                    {
                        operationResult = new ObjectOperationResult(new List<UpdatedObjectVersionDataResponse>(), e);
                        errorTrap.TrapError(e);
                    }

                    return operationResult;
                },
                (ObjectOperationResult result, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Skipped remaining operations.
                        return new List<ExtObjectInfo>();
                    }

                    List<ExtObjectInfo> infos = null;

                    if (null != result && null != result.ObjectVersionData)
                    {
                        var requests = new ObjectDataRequestFlags
                        {
                            ObjectInfoRequested = true,
                            AclRequested = true,
                        };

                        // Update the locations before, so we can make items
                        EnsureLocationsAreSet(context, result.ObjectVersionData);

                        infos = MappingHelper.ConvertUpdateInfoToExtObjectInfo(ctx, result.ObjectVersionData.TrapErrors(errorTrap), context, requests).ToList();
                    }
                    else
                    {
                        infos = new List<ExtObjectInfo>();
                    }

                    return infos;
                });

            error = errorTrap.Error;
        }

        /// <summary>
        /// Changes the (visible) name of an object in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objVer">Object version being accessed.</param>
        /// <param name="newName">New name.</param>
        /// <returns>New object version to open to the vault.</returns>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public ObjVer RenameObject(CallContext ctx, ObjVer objVer, string newName)
        {
            return Scope.ForObject<ObjVer, ConnectorCallResult, ObjVer>(ctx, objVer, OperationPreconditions.Edit,
                new OperationContextForEvents(ConnectorOperationForEvents.RenameObject),
                (RepositoryConnectorContext context) =>
                {
                    var objectVersionIdentity = objVer.ToIdentity();
                    var reconciler = context.AcquireObjectController();

                    var request = new HostObjectVersionDataRequest(context.Declaration.Target,
                        context.MappedDeclaration.Types, context.MappedDeclaration.Properties).SetObjectInfoRequest(RequestPartUsage.Optional);

                    var objectVersionData = reconciler.RenameObject(objectVersionIdentity, newName, request);

                    return ConnectorCallResult.ConstructFrom(context, objectVersionIdentity, objectVersionData.Identity);
                },
                (RepositoryConnectorContext context, ConnectorCallResult connectorCallResult) =>
                {
                    return connectorCallResult.CurrentObjVer;
                });
        }

        /// <summary>
        /// Changes the (visible) name and extension of a file in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objectVersion">Object version being accessed.</param>
        /// <param name="fileVersion">File version to act on.</param>
        /// <param name="newName">New name.</param>
        /// <param name="newExtension">New filename extension.</param>
        /// <returns>New object version to open to the vault.</returns>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public ObjVer RenameFile(CallContext ctx, ObjVer objectVersion, FileVer fileVersion, string newName, string newExtension)
        {
            return Scope.ForObject<ObjVer, ConnectorCallResult, ObjVer>(ctx, objectVersion, OperationPreconditions.Edit,
                new OperationContextForEvents(ConnectorOperationForEvents.RenameFile),
                (RepositoryConnectorContext context) =>
                {
                    var objectVersionIdentity = objectVersion.ToIdentity();
                    var fileVersionIdentity = fileVersion.ToIdentity();
                    var reconciler = context.AcquireObjectController();

                    context.ObjectFilter.EnsureRenameOperationAllowed(objectVersionIdentity, newExtension);

                    var request = new HostObjectVersionDataRequest(context.Declaration.Target,
                        context.MappedDeclaration.Types, context.MappedDeclaration.Properties).SetObjectInfoRequest(RequestPartUsage.Optional);

                    var objectVersionData = reconciler.RenameFile(objectVersionIdentity, fileVersionIdentity, newName, newExtension, request);

                    return ConnectorCallResult.ConstructFrom(context, objectVersionIdentity, objectVersionData.Identity);
                },
                (RepositoryConnectorContext context, ConnectorCallResult connectorCallResult) =>
                {
                    return connectorCallResult.CurrentObjVer;
                });
        }

        /// <summary>
        /// Verifies that objects are locked in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objectVers">Object versions to verify.</param>
        /// <exception cref="LockOverriddenException">Lock was lost or overridden.</exception>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public void VerifyObjectLock(CallContext ctx, ObjVerCollection objectVers)
        {
            Scope.ForObjectIdentifiersBySystemNoReturn(ctx, objectVers, OperationPreconditions.Edit,
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    var isCheckedOut = context.AcquireObjectController().VerifyCheckedOut(ids.ToList());

                    if (!isCheckedOut)
                    {
                        throw new LockOverriddenException();
                    }
                });
        }

        /// <summary>
        /// Locks objects in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objectVers">Object versions to lock.</param>
        /// <param name="cancellable">Whether the core server allows the operation to be cancelled in the middle.</param>
        /// <param name="affectedObjectVers">The object versions that were affected by this operation.</param>
        /// <param name="error">
        /// An error that occured when locking some of the objects.
        /// This may contain <see cref="AllFailedException"/> for all failing object versions.
        /// </param>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public void LockObjects(CallContext ctx, ObjVerCollection objectVers, bool cancellable, out ObjVerCollection affectedObjectVers, out Exception error)
        {
            var errorTrap = new ErrorTrap();
            var result = Scope.ForObjectsBySystemUnordered(ctx, objectVers, OperationPreconditions.Edit, new OperationContextForEvents(ConnectorOperationForEvents.CheckOut),
                (IEnumerable<ObjVer> ids, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Return null which causes the aggregator to skip the remaining operations.
                        return null;
                    }

                    var reconciler = context.AcquireObjectController();
                    var objectVersionIdentities = ids.Select(t => t.ToIdentity());

                    ObjectOperationResult resultInformation = null;

                    try
                    {
                        // Create a request with only object info.
                        var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                            .SetObjectInfoRequest(RequestPartUsage.Required);

                        resultInformation = reconciler.CheckOut(objectVersionIdentities.ToList(), cancellable, request);
                    }
                    catch (Exception e)
                    {
                        resultInformation = new ObjectOperationResult(new List<UpdatedObjectVersionDataResponse>(), e);
                        errorTrap.TrapError(e);
                    }

                    return resultInformation;
                },
                (ObjectOperationResult result, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Skipped remaining operations.
                        return new List<ObjVer>();
                    }

                    errorTrap.TrapError(result.Exception);

                    return result.ObjectVersionData
                        .TrapErrors(errorTrap)
                        .WhereSuccessful().Select((i) => i.Result.Identity).Select(t => t.ToObjVer(context)).ToList();
                });

            affectedObjectVers = new ObjVerCollection(result.ToList());

            error = errorTrap.Error;
        }

        /// <summary>
        /// Releases lock on objects in the external repository.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objectVers">Object versions to release.</param>
        /// <param name="cancellable">Whether the core server allows the operation to be cancelled in the middle.</param>
        /// <param name="affectedObjectVers">The object versions that were affected by this operation.</param>
        /// <param name="error">
        /// An error that occured when releasing the lock on some of the objects.
        /// This may contain <see cref="AllFailedException"/> for all failing object versions.
        /// </param>
        /// <exception cref="AdapterSpecificException">An adapter-specific connector error occurred.</exception>
        public void ReleaseLockForObjects(CallContext ctx, ObjVerCollection objectVers, bool cancellable, out ObjVerCollection affectedObjectVers, out Exception error)
        {
            var errorTrap = new ErrorTrap();
            var result = Scope.ForObjectsBySystemUnordered(ctx, objectVers, OperationPreconditions.Edit, new OperationContextForEvents(ConnectorOperationForEvents.CheckIn),
                (IEnumerable<ObjVer> ids, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Return null which causes the aggregator to skip the remaining operations.
                        return null;
                    }

                    var reconciler = context.AcquireObjectController();
                    var objectVersionIdentities = ids.Select(t => t.ToIdentity());

                    ObjectOperationResult resultInformation = null;

                    try
                    {
                        // Create a request with only object info.
                        var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                            .SetObjectInfoRequest(RequestPartUsage.Required);

                        resultInformation = reconciler.CheckIn(objectVersionIdentities.ToList(), cancellable, request);
                    }
                    catch (Exception e)
                    {
                        resultInformation = new ObjectOperationResult(new List<UpdatedObjectVersionDataResponse>(), e);
                        errorTrap.TrapError(e);
                    }

                    return resultInformation;
                },
                (ObjectOperationResult result, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Skipped remaining operations.
                        return new List<ObjVer>();
                    }

                    errorTrap.TrapError(result.Exception);

                    return result.ObjectVersionData
                        .TrapErrors(errorTrap)
                        .WhereSuccessful().Select((i) => i.Result.Identity).Select(t => t.ToObjVer(context)).ToList();
                });

            affectedObjectVers = new ObjVerCollection(result.ToList());

            error = errorTrap.Error;
        }

        /// <summary>
        /// Do a "undo checkout" for objects</summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="objectVers">Object versions to release.</param>
        /// <param name="force">Whether <see cref="LockOverriddenException"/> should be disregarded.</param>
        /// <param name="cancellable">Whether the core server allows the operation to be cancelled in the middle.</param>
        /// <param name="affectedObjectVers">The object versions that were affected by this operation.</param>
        /// <param name="error">
        /// An error that occured when releasing the lock on some of the objects.
        /// This may contain <see cref="AllFailedException"/> for all failing object versions.
        /// </param>
        public void DiscardLockForObjects(CallContext ctx, ObjVerCollection objectVers, bool force, bool cancellable, out ObjVerCollection affectedObjectVers, out Exception error)
        {
            var errorTrap = new ErrorTrap();
            var result = Scope.ForObjectsBySystemUnordered(
                ctx, objectVers, OperationPreconditions.Read, new OperationContextForEvents(ConnectorOperationForEvents.UndoCheckout),
                (IEnumerable<ObjVer> ids, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Return null which causes the aggregator to skip the remaining operations.
                        return null;
                    }

                    var reconciler = context.AcquireObjectController();
                    var objectVersionIdentities = ids.Select(t => t.ToIdentity());

                    ObjectOperationResult resultInformation = null;

                    try
                    {
                        // Create a request with only object info.
                        var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                            .SetObjectInfoRequest(RequestPartUsage.Required);

                        resultInformation = reconciler.UndoCheckout(objectVersionIdentities.ToList(), force, cancellable, request);
                    }
                    catch (Exception e)
                    {
                        resultInformation = new ObjectOperationResult(new List<UpdatedObjectVersionDataResponse>(), e);
                        errorTrap.TrapError(e);
                    }

                    return resultInformation;
                },
                (ObjectOperationResult result, RepositoryConnectorContext context) =>
                {
                    if (errorTrap.HasError && cancellable)
                    {
                        // Skipped remaining operations.
                        return new List<ObjVer>();
                    }

                    var ignoredErrors = new HashSet<ErrorType>(new [] { ErrorType.LockOverridden, ErrorType.LockInvalid });
                    errorTrap.TrapError(result.Exception);

                    return result.ObjectVersionData
                        .TrapErrorsExcept(errorTrap, ignoredErrors)
                        .Where(i => i.Successful || ignoredErrors.Contains(i.Error.Type))
                        .Select(i => i.Successful ? i.Result.Identity : i.RequestedIdentity)
                        .Select(t => t.ToObjVer(context)).ToList();
                });

            affectedObjectVers = new ObjVerCollection(result.ToList());

            error = errorTrap.Error;
        }

        /// <summary>
        /// Gets the relationships for a single object.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="objver">Object version to query.</param>
        /// <param name="relationshipType">Relationship type.</param>
        /// <returns>Result containing item of relations found for the owner object.</returns>
        public List<Tuple<RelationshipType, ObjectVersionEx>> GetRelationshipsForObject(CallContext ctx, ObjVer objver, RelationshipType relationshipType)
        {
            return new List<Tuple<RelationshipType, ObjectVersionEx>>();
        }

        /// <summary>
        /// Returns a collection of external folders identifying the repository.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <returns>The external folders.</returns>
        public ExternalViewCollection GetExternalViewFolders(CallContext ctx)
        {
            return this.GetOnlineRepositories();
        }

        /// <summary>
        /// Gets all accessible repositories.
        /// </summary>
        /// <returns>External views for all accessible repositories.</returns>
        public ExternalViewCollection GetOnlineRepositories()
        {
            ExternalViewCollection outputCollection = new ExternalViewCollection();

            foreach (var repositoryConnection in this.connections.GetActiveConnections())
            {
                var connectorInfo = repositoryConnection.Value.Connection.Declaration;

                if (repositoryConnection.Value.Connection.CanOpenSessions)
                {
                    var discoveredProperties = repositoryConnection.Value.Connection.GetConnectionInfo();

                    var tempNewExternalView = new ExternalView();

                    tempNewExternalView.Id = new ExternalRepositoryID(repositoryConnection.Key, discoveredProperties.RootFolderId);
                    tempNewExternalView.IconId = discoveredProperties.IconId;
                    tempNewExternalView.DisplayName = connectorInfo.DisplayName;
                    if (string.IsNullOrEmpty(tempNewExternalView.DisplayName))
                    {
                        // This may occur if the repository connector factory didn't specify the repository connector display name,
                        // and somehow, we got here.
                        tempNewExternalView.DisplayName = tempNewExternalView.RepositoryConnectionId ?? "";
                    }

                    tempNewExternalView.FolderCapabilityFlags = new FolderCapabilityFlags
                    {
                        CanHaveSearchInView = discoveredProperties.MultipleLocationCapabilities == MultipleLocationCapabilities.None
                    };

                    tempNewExternalView.ObjectData = null;
                    outputCollection.Add(tempNewExternalView);
                }
            }

            return outputCollection;
        }

        /// <summary>
        /// Gets data for the given folders.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="requiredData">Required data to retrieve.</param>
        /// <param name="optionalData">Additional optional data to retrieve.</param>
        /// <param name="folderIds">Folders to query.</param>
        /// <returns></returns>
        /// <exception cref="NotFoundException">A folder was not found.</exception>
        /// <exception cref="AccessDeniedToAnyObjectException">A user does not have access to any requested folder.</exception>
        public IEnumerable<CyviRel.Common.Types.FolderData> GetExternalViewFolders(CallContext ctx, FolderDataRequestFlags requiredData, FolderDataRequestFlags optionalData, ExternalRepositoryIdCollection folderIds)
        {
            return Scope.ForFolderIdentifiersBySystem(ctx, folderIds, new OperationContextForEvents(ConnectorOperationForEvents.GetFolderData),
                (IReadOnlyCollection<FolderIdentity> ids, RepositoryConnectorContext context) =>
                {
                    HostObjectVersionDataRequest objectRequest = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
                    if (requiredData.FolderInfoRequested || requiredData.LocationRequested)
                    {
                        objectRequest.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.FolderInfoRequested || optionalData.LocationRequested)
                    {
                        objectRequest.SetObjectInfoRequest(RequestPartUsage.Optional);
                    }

                    var request = new HostFolderDataRequest(context.Declaration.Target);
                    if (requiredData.FolderInfoRequested || requiredData.LocationRequested)
                    {
                        request.SetFolderInfoRequest(RequestPartUsage.Required);
                        request.SetObjectDataRequest(RequestPartUsage.Required, objectRequest);
                    }
                    else if (optionalData.FolderInfoRequested || optionalData.LocationRequested)
                    {
                        request.SetFolderInfoRequest(RequestPartUsage.Optional);
                        request.SetObjectDataRequest(RequestPartUsage.Optional, objectRequest);
                    }

                    return FolderSourceHelper.GetFolderDataAndCheckAccess(ctx, ids.ToList(), request, context);
                },
                (IEnumerable<FolderDataResponse> results, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.ConvertToFolderData(ctx, results.Unwrap(r => r.Result), context);
                });
        }

        /// <summary>
        /// Gets all configured index settings on the connection.
        /// </summary>
        /// <returns>The indexer display data.</returns>
        public RepositoryIndexerOptionsCollection GetConfiguredIndexes()
        {
            return this.contentIndexers.GetConfiguredSearchIndexes();
        }

        /// <summary>
        /// Gets displayed information about indexer seat instances.
        /// </summary>
        /// <param name="connectionId">The ID of the connection we are indexing.</param>
        /// <returns>The collection of display data.</returns>
        public IEnumerable<CrawlerInstanceDisplayData> GetCrawlerInstanceDisplayData(string connectionId)
        {
            return this.contentIndexers.GetCrawlerInstanceDisplayData(connectionId);
        }

        /// <summary>
        /// Calculates the crawler instance info.
        /// </summary>
        /// <param name="crawlerInstanceId">The crawler instance to examine.</param>
        public void CalculateCrawlerInstanceProgress(CrawlerInstanceId crawlerInstanceId)
            => this.contentIndexers.CalculateCrawlerInstanceProgress(crawlerInstanceId);

        /// <summary>
        /// Restarts the crawling (indexing) of a connection.
        /// </summary>
        /// <param name="crawlerInstanceId">The connection index to restart.</param>
        public void RestartCrawlerInstance(CrawlerInstanceId crawlerInstanceId)
            => this.contentIndexers.RequestCrawlerInstancePositionAdjustment(crawlerInstanceId, PositionAdjustment.Restart);

        /// <summary>
        /// Skips crawling (indexing) forward a connection.
        /// </summary>
        /// <param name="crawlerInstanceId">The connection index to restart.</param>
        public void SkipForwardCrawlerInstance(CrawlerInstanceId crawlerInstanceId)
            => this.contentIndexers.RequestCrawlerInstancePositionAdjustment(crawlerInstanceId, PositionAdjustment.SkipForward);


        /// <summary>
        /// Sets the used auxiliary public indexers.
        /// </summary>
        /// <param name="indexerOptions">The public auxiliary indexers to be used and public information about them.</param>
        public void SetAuxiliaryIndexers(List<AuxObjectIndexerSettings> indexerOptions)
            => this.contentIndexers.SetAuxiliaryIndexersForMetadataIx(indexerOptions);

        /// <summary>
        /// Checks if there are more indexable objects in the file indexing process.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="threshold">The number to count until.</param>
        /// <returns>How many objects will be returned by <see cref="GetNextFilesForFix"/> from the given position. Returns 0 to indicate no more objects are available.</returns>
        public uint HasMoreObjectsForFiledataIx(IndexingRequest indexingRequest, uint threshold)
        {
            return this.contentIndexers.HasMoreObjectsForFiledataIx(indexingRequest, threshold);
        }

        /// <summary>
        /// Gets the next objects for file indexing.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="count">The count of objects to return</param>
        /// <param name="includeFullSetOfFileIDs">Whether to return full fileID set about file-based documents, or only the first one.</param>
        /// <returns>The results information.</returns>
        public IndexingResults<FileDataIndexingResult> GetNextFilesForFix(IndexingRequest indexingRequest, uint count, bool includeFullSetOfFileIDs)
        {
            return this.contentIndexers.GetNextFilesForFiledataIx(indexingRequest, count, includeFullSetOfFileIDs);
        }

        /// <summary>
        /// Checks if there are more indexable objects in the metadata indexing process.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="lastObjectIdForMix">The object ID of the last metadata indexing item.</param>
        /// <param name="threshold">The number to count until.</param>
        /// <returns>How many objects will be returned by <see cref="GetNextObjectsForMix"/> from the given position. Returns 0 to indicate no more objects are available.</returns>
        public uint HasMoreObjectsForMetadataIx(IndexingRequest indexingRequest, ObjID lastObjectIdForMix, uint threshold)
        {
            return this.contentIndexers.HasMoreObjectsForMetadataIx(indexingRequest, lastObjectIdForMix, threshold);
        }

        /// <summary>
        /// Gets the next objects for metadata indexing.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="count">The count of objects to return</param>
        /// <param name="lastObjectIdForMetadataIndexing">The object ID of the last metadata indexing item.</param>
        /// <returns>The results information.</returns>
        public IndexingResults<MetadataIndexingResult> GetNextObjectsForMix(IndexingRequest indexingRequest, uint count, ObjID lastObjectIdForMetadataIndexing)
        {
            return this.contentIndexers.GetNextObjectsForMetadataIx(indexingRequest, count, lastObjectIdForMetadataIndexing);
        }

        /// <summary>
        /// Checks if there are more indexable objects in the combined file and metadata indexing process.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="lastObjectIdForIx">The object ID of the last metadata indexing item.</param>
        /// <param name="threshold">The number to count until.</param>
        /// <returns>How many objects will be returned by <see cref="GetNextObjectsForIx"/> from the given position. Returns 0 to indicate no more objects are available.</returns>
        public IndexingHasMoreResult HasMoreObjectsForIx(IndexingRequest indexingRequest, ObjID lastObjectIdForIx, uint threshold)
        {
            return this.contentIndexers.HasMoreObjectsForIx(indexingRequest, lastObjectIdForIx, threshold);
        }

        /// <summary>
        /// Gets the next objects for combined file and metadata indexing.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="count">The count of objects to return</param>
        /// <param name="lastObjectIdForIndexing">The object ID of the last item.</param>
        /// <returns>The results information.</returns>
        public IndexingResults<CombinedIndexingResult> GetNextObjectsForIx(IndexingRequest indexingRequest, uint count, ObjID lastObjectIdForIndexing)
        {
            return this.contentIndexers.GetNextObjectsForIx(indexingRequest, count, lastObjectIdForIndexing);
        }

        /// <summary>
        /// Gets icons.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="iconIdsWithRepositories">Specifies repositories and icons to obtain.</param>
        /// <param name="png">Whether you want the icon to be in PNG format instead of ICO.</param>
        /// <param name="size">Size of the icon when format is PNG.</param>
        /// <returns>List of repository icons.</returns>
        /// <exception cref="NotFoundException">Connection was not found.</exception>
        public IEnumerable<RepositoryIconBytes> GetIcons(CallContext ctx,
            IEnumerable<ExternalRepositoryID> iconIdsWithRepositories, bool png, long size)
        {
            SortedDictionary<string, List<string>> repoisotiryGroupedIconIds =
                new SortedDictionary<string, List<string>>();

            foreach (var iconIdWithRepository in iconIdsWithRepositories)
            {
                var repositoryId = iconIdWithRepository.RepositoryConnectionId;

                List<string> iconIds = null;
                if (repoisotiryGroupedIconIds.TryGetValue(repositoryId, out iconIds))
                {
                    iconIds.Add(iconIdWithRepository.RepositoryItemId);
                }
                else
                {
                    iconIds = new List<string>();
                    iconIds.Add(iconIdWithRepository.RepositoryItemId);
                    repoisotiryGroupedIconIds.Add(repositoryId, iconIds);
                }
            }

            var result = new List<RepositoryIconBytes>();
            foreach (var repositoryIconIdsPair in repoisotiryGroupedIconIds)
            {
                StoredConnection stored = null;
                this.TryGetConnection(repositoryIconIdsPair.Key, out stored);

                if (null == stored)
                {
                    throw new NotFoundException(string.Format(ErrorStrings.ConnectionNotFound, repositoryIconIdsPair.Key));
                }

                result.AddRange(this.GetIcons(ctx, repositoryIconIdsPair.Key, stored.Connection, repositoryIconIdsPair.Value, png, size));
            }

            return result;
        }

        /// <summary>
        /// Retrieves an icon from the repository.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="connectionId">Name of the connection.</param>
        /// <param name="connection">Connection.</param>
        /// <param name="iconIds">List of ids of the icons to retrieve.</param>
        /// <param name="png">Whether you want the icon to be in PNG format instead of ICO.</param>
        /// <param name="size">Size of the icon when format is PNG.</param>
        /// <returns>Icon collection.</returns>
        private IEnumerable<RepositoryIconBytes> GetIcons(CallContext ctx,
            string connectionId, IRepositoryConnection connection, IEnumerable<string> iconIds, bool png, long size)
        {
            var iconBytesList = new List<RepositoryIconBytes>();

            var connectorInfo = connection.GetConnectionInfo();
            var iconIdsToGetFromConnectorInstance = iconIds.Where(icondId => icondId != connectorInfo.IconId);

            if (iconIds.Any(icondId => icondId.Equals(connectorInfo.IconId)))
            {
                var icon = connection.GetConnectionIcon();
                if (null != icon)
                {
                    iconBytesList.Add(this.GetRepositoryIconBytes(connectionId, icon, png, size));
                }
            }

            if (iconIdsToGetFromConnectorInstance.Any())
            {
                var iconBytes = Scope.ForSystem(ctx, connectionId, null, DenyUserInteraction.No, (RepositoryConnectorContext context) =>
                {
                    IEnumerable<RepositoryIcon> requestedIcons = null;
                    try
                    {
                        requestedIcons = context.AcquireResourceProvider().GetIcons(iconIdsToGetFromConnectorInstance.ToList());
                    }
                    catch (Exception e)
                    {
                        this.ApplicationHost.ErrorReporter.ReportError(this.GetConnectionFullNameAndId(connectionId), string.Format(ErrorStrings.IconCouldNotBeRetrieved,
                            e.ToString()));
                    }

                    return this.GetRepositoryIconBytesCollection(connectionId, requestedIcons, png, size);
                });

                iconBytesList.AddRange(iconBytes);
            }

            return iconBytesList;
        }

        /// <summary>
        /// Converts icon IDs into byte data.
        /// </summary>
        /// <param name="externalRepositoryName">The name of the external repository connection.</param>
        /// <param name="icons">The icons to convert.</param>
        /// <param name="png">Whether to convert to PNG.</param>
        /// <param name="size">The target size.</param>
        /// <returns>The icons converted.</returns>
        /// <exception cref="NotFoundException">Icon specified does not exist.</exception>
        /// <exception cref="AdapterSpecificException">An exception given by the external connector was indicated to the client as this type.</exception>
        /// <exception cref="ArgumentException">Requested icon size is too large.</exception>
        public IList<RepositoryIconBytes> GetRepositoryIconBytesCollection(string externalRepositoryName, IEnumerable<RepositoryIcon> icons, bool png, long size)
        {
            IList<RepositoryIconBytes> byteformIcons = new List<RepositoryIconBytes>();

            if (icons != null)
            {
                var icns = icons.ToList();

                try
                {
                    icns.ForEach((RepositoryIcon icon) =>
                        byteformIcons.Add(GetRepositoryIconBytes(externalRepositoryName, icon, png, size)));
                }
                finally
                {
                    icns.ForEach((RepositoryIcon icon) => icon.Dispose());
                }
            }

            return byteformIcons;
        }

        /// <summary>
        /// Converts icon data into a different form.
        /// </summary>
        /// <param name="externalRepositoryName">The name of the external repository connection.</param>
        /// <param name="icon">The icon to convert.</param>
        /// <param name="png">Whether to convert to PNG.</param>
        /// <param name="size">The target size.</param>
        /// <returns>The icon, converted to new parameters.</returns>
        /// <exception cref="NotFoundException">Icon specified does not exist.</exception>
        /// <exception cref="AdapterSpecificException">An exception given by the external connector was indicated to the client as this type.</exception>
        /// <exception cref="ArgumentException">Requested icon size is too large.</exception>
        public RepositoryIconBytes GetRepositoryIconBytes(string externalRepositoryName, RepositoryIcon icon, bool png, long size)
        {
            using (var stream = new MemoryStream())
            {
                icon.Icon.Save(stream);

                // Convert to PNG if required.
                if (png)
                {
                    return new RepositoryIconBytes(externalRepositoryName, icon.IconId, GetIconAsPng(stream, (Int32)size));
                }
                else
                {
                    return new RepositoryIconBytes(externalRepositoryName, icon.IconId, stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Converts icon data into PNG format.
        /// </summary>
        /// <param name="iconStream">Icon stream in icon format.</param>
        /// <param name="size">Size of the png image.</param>
        /// <returns>Icon in PNG format.</returns>
        private byte[] GetIconAsPng(MemoryStream iconStream, Int32 size)
        {
            if (size > 512)
            {
                throw new ArgumentException(ErrorStrings.MaxIconSizeExceeded);
            }

            iconStream.Position = 0;
            using (var icon = new Icon(iconStream, size, size))
            using (var bitmap = icon.ToBitmap())
            using (var pngStream = new MemoryStream())
            {
                // Ensure that the bitmap is shaped correctly by resampling it. Apparently the AppearanceEditor may produce weirdly shaped icon files.
                if (icon.Width != size || icon.Height != size)
                {
                    using (var bitmap2 = new Bitmap(size, size))
                    using (var g = Graphics.FromImage(bitmap2))
                    {
                        // This is pretty much the fastest way for resampling without going crazy with transformations or such...
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = SmoothingMode.HighSpeed;
                        g.CompositingQuality = CompositingQuality.HighSpeed;
                        g.PixelOffsetMode = PixelOffsetMode.HighSpeed;
                        g.FillRectangle(System.Drawing.Brushes.Transparent, 0, 0, size, size);
                        g.DrawImage(bitmap, 0, 0, size, size);
                        bitmap2.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                else
                {
                    // Fine, this is already the expected shape, just save the bitmap.
                    bitmap.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                }

                return pngStream.ToArray();
            }
        }

        /// <summary>
        /// Gets the root folder. Used by clients when there are no view folders.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="system">The system to query.</param>
        /// <returns>The folder content.</returns>
        /// <exception cref="NotFoundException">Repository connection was not found.</exception>
        internal FolderInfo GetRootFolder(CallContext ctx, string system)
        {
            return Scope.ForSystem(ctx, system, null, DenyUserInteraction.No,
                (RepositoryConnectorContext context) =>
                {
                    var rootFolderId = context.Connection.Target.GetConnectionInfo().RootFolderId;
                    var request = new HostFolderDataRequest(context.Declaration.Target).SetFolderInfoRequest(RequestPartUsage.Required);

                    return FolderSourceHelper
                        .GetFolderDataAndCheckAccess(ctx, new[] { new FolderIdentity(rootFolderId) }, request, context)
                        .Unwrap(r => r.Result).Single().FolderInfo;
                });
        }

        /// <summary>
        /// Implements <see cref="GetFolderContents"/>.
        /// </summary>
        /// <param name="ctx">The current call context.</param>
        /// <param name="context">The context of the current connection.</param>
        /// <param name="folder">The folder to query.</param>
        /// <param name="limit">The limit of data to retrieve.</param>
        /// <returns>The external folder contents.</returns>
        private CyviRel.Extensibility.ExternalRepositories.FolderContents GetFolderContents(CallContext ctx, RepositoryConnectorContext context, FolderIdentity folder, int limit)
        {
            var objectDataRequest = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                .SetObjectInfoRequest(RequestPartUsage.Required)
                .SetPropertiesRequest(RequestPartUsage.Optional, null)
                .SetPermissionsRequest(RequestPartUsage.Optional);
            var folderDataRequest = new HostFolderDataRequest(context.Declaration.Target)
                .SetFolderInfoRequest(RequestPartUsage.Required)
                .SetObjectDataRequest(RequestPartUsage.Required, objectDataRequest)
                .SetPermissionsRequest(RequestPartUsage.Optional);
            var folderContentsRequest = new HostFolderContentsRequest(context.Declaration.Target)
                .SetResultLimit(limit);

            return FolderSourceHelper.GetFolderContentsAndCheckAccess(ctx, folder, folderContentsRequest, objectDataRequest, folderDataRequest, context);
        }

        /// <summary>
        /// Pings the specified connection without allowing user interaction. Used for availability tracing.
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="connection"></param>
        /// <exception cref="Exception">Any error is passed through.</exception>
        public void PingNoUserInteraction(CallContext ctx, StoredConnection connection)
        {
            Scope.ForConnection(ctx, connection, null, ExplicitLogin.No, DenyUserInteraction.Yes, context => context.Session.Ping());
        }

        #region ServerVaultDataAccess utilities

        internal void NotifyIndexers(IndexInfo indexInfo, IndexerEventType eventType)
        {
            this.ServerVaultDataAccess.NotifyIndexers(indexInfo, eventType);
        }

        internal void QuickIndexModifications(
            List<ExternalQuickIndexingObject> modifiedObjects,
            List<ExternalQuickIndexingObject> destroyedObjects)
        {
            this.ServerVaultDataAccess.QuickIndexModifications(
                modifiedObjects, destroyedObjects);
        }

        internal void NotifyObjectsChangedInRepository(List<ObjID> changedIdentities)
        {
            this.ServerVaultDataAccess.NotifyObjectChangedInRepository(changedIdentities);
        }

        internal void NotifyIndexSettingsUpdated(IEnumerable<string> connectionIds)
        {
            this.contentIndexers.NotifyIndexSettingsUpdated(connectionIds);
        }

        /// <summary>
        /// Performs a search for objects by their ID.
        /// </summary>
        /// <param name="callInformation">Information about the current call.</param>
        /// <param name="objects">The objects to return.</param>
        /// <returns>The list of search results.</returns>
        /// <exception cref="AdapterSpecificException">Search failed.</exception>
        internal SearchResultsItemCollection SearchForObjectsById(CallInformation callInformation, IEnumerable<ObjID> objects)
        {
            return this.ServerVaultDataAccess.SearchForObjectsById(callInformation, objects);
        }

        /// <summary>
        /// Gets the admin-vault GUID. This is also not vault-thread-blocking.
        /// </summary>
        /// <returns>GUID of the admin vault.</returns>
        internal string GetVaultGuid()
        {
            return this.ServerVaultDataAccess.Vault.GetGUID();
        }
        #endregion

        /// <summary>
        /// Implements <see cref="VerifyVersionVisibility(CallContext, VersionVisibilityCheckContext, ObjVerCollection)"/> with
        /// information which is specific to one external data provider (i.e. external repository in M-Files terms)
        /// and assumes that all provided <see cref="ObjectVersionIdentity"/> values belong to that same external repository.
        /// </summary>
        /// <param name="ctx">Context for the current call.</param>
        /// <param name="checkContext">Context in which the check is used.</param>
        /// <param name="externalIds">Identifiers in the form which is visible outside of M-Files server.</param>
        /// <param name="connectorContext">Mapping to the external data provider.</param>
        /// <returns>Visibility of given object versions to the user session in the external system.</returns>
        /// <exception cref="AdapterSpecificException">Checking of object visibility caused a connector-specific exception.</exception>
        private IEnumerable<VersionVisibilityCheckResponse> VerifyVersionVisibilityFromSingleProvider(CallContext ctx, VersionVisibilityCheckContext checkContext, IReadOnlyCollection<ObjectVersionIdentity> externalIds, RepositoryConnectorContext connectorContext)
        {
            // Note: There is a simple configuration option which allows ignoring user session visibility of the objects
            //       when the check is used for access control list simulation.
            if (connectorContext.Declaration.Target.SearchIndexOptions.EnforceVersionVisibilityToUserInSearches ||
                checkContext != VersionVisibilityCheckContext.AclSimulation)
            {
                var visibilityResults = connectorContext.Session.GetVersionVisibilityToUser(externalIds.ToList()).ToList();

                var additionalRequests = new HostObjectVersionDataRequest(connectorContext.Declaration.Target, connectorContext.MappedDeclaration.Types, connectorContext.MappedDeclaration.Properties);
                var aclCheckPermissions = Acl.ObjectAccess.NoAccess;

                if (connectorContext.ObjectFilter.NeedToEnsureFilterForObjects(externalIds))
                {
                    additionalRequests.SetObjectInfoRequest(RequestPartUsage.Required);
                }

                if (connectorContext.Declaration.Target.AclOptions.EnforceAcls)
                {
                    additionalRequests.SetPermissionsRequest(RequestPartUsage.Required);
                    if (!ctx.CallInformation.UserCanSeeDeletedObjects)
                    {
                        additionalRequests.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    aclCheckPermissions = Acl.ObjectAccess.Read;
                }

                if (additionalRequests.HasRequestedData)
                {
                    var externalVersionIdsToCheck = visibilityResults
                        .Where(result => result.Visible)
                        .Select(item => item.LatestVisibleVersionIdentity)
                        .ToList();

                    var additionalCheckResults = ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, externalVersionIdsToCheck, additionalRequests, aclCheckPermissions, connectorContext);

                    var objectSourceResults = additionalCheckResults.Where(response => response.Successful).ToDictionary<ObjectVersionDataResponse, ObjectIdentity, ObjectVersionData>(
                        key => key.Result.Identity,
                        value => value.Result,
                        ObjectIdentity.EqualityComparer);

                    for (int i = 0; i < visibilityResults.Count; ++i)
                    {
                        var item = visibilityResults[i];

                        if (item.Visible)
                        {
                            var latestVisibleVersionIdentity = item.LatestVisibleVersionIdentity;
                            ObjectVersionData objectSourceData;
                            if (!objectSourceResults.TryGetValue(latestVisibleVersionIdentity, out objectSourceData))
                            {
                                visibilityResults[i] = VersionVisibilityCheckResponse.CreateObjectNotVisible(item.RequestedIdentity);
                            }
                        }
                    }
                }
                else if (!CheckPermissionsAgainstFixedPermissions(ctx, connectorContext, Acl.ObjectAccess.Read))
                {
                    // Hide everything.
                    visibilityResults = visibilityResults.Select(i => VersionVisibilityCheckResponse.CreateObjectNotVisible(i.RequestedIdentity)).ToList();
                }

                foreach (var item in visibilityResults)
                {
                    yield return item;
                }
            }
            else
            {
                foreach (var externalId in externalIds)
                {
                    yield return VersionVisibilityCheckResponse.CreateVisible(externalId, externalId);
                }
            }
        }

        /// <summary>
        /// Maps already retrieved object data of a single external provider into the form that vault server needs.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="externalRepository">The name of the single external provider.</param>
        /// <param name="externalData">The external data to map.</param>
        /// <param name="requiredData">Declarations for which information is really required.</param>
        /// <param name="indexingInfoUsage">Content indexing information.</param>
        /// <param name="onError">What to do when there is an error or incompatibility in an object.</param>
        /// <returns>Set of results which include the given input except that the external data is now mapped
        /// into the form that vault server needs.</returns>
        /// <exception cref="AdapterSpecificException">Object property retrieval caused a connector-specific exception.</exception>
        public IEnumerable<MappedObjectInfoAndProperties> MapObjectDataFromSingleProvider(CallContext ctx, string externalRepository, IReadOnlyList<ObjectVersionData> externalData, ObjectDataRequestFlags requiredData, RequestPartUsage indexingInfoUsage, ErrorHelper.OnError onError)
        {
            // The location may be required if all the files are required.
            // Note that if it is not given but the file properties were required, that thing will fail with an error in the actual operation.
            return Scope.ForObjectsWithErrors(ctx, new OperationContextForEvents(ConnectorOperationForEvents.Undefined), externalRepository, externalData.Select(data => data.Identity).ToList(),
                OperationPreconditions.None, LocationRequired.Yes,
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    List<ObjectVersionDataResponse> result = new List<ObjectVersionDataResponse>();
                    foreach (var data in externalData)
                    {
                        if (!data.IsValid())
                        {
                            result.Add(
                                new ObjectVersionDataResponse(data.Identity, ErrorType.NotFound));
                        }
                        else if (data.HasRequiredData(requiredData, indexingInfoUsage, context.ConnectionInfo.PermissionsCapabilities))
                        {
                            result.Add(new ObjectVersionDataResponse(data.Identity, data));
                        }
                        else
                        {
                            result.Add(
                                new ObjectVersionDataResponse(data.Identity, ErrorType.NotFound));
                        }
                    }
                    return result;
                },
                (IEnumerable<ObjectVersionDataResponse> result, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.MapObjectDataToCyviRel(ctx, context, result, requiredData, new ObjectDataRequestFlags(), onError);
                });
        }   // func MapObjectDataFromSingleProvider

        /// <summary>
        /// Implements <see cref="GetObjectData"/> with no prior knowledge about how many external data providers
        /// are available in the system but assumes that all the provided object identifiers belong to that same provider.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="externalRepository">The name of the single external provider.</param>
        /// <param name="externalIds">External identifiers of the objects for which data is queried.</param>
        /// <param name="requiredData">Information which is required.</param>
        /// <param name="optionalData">Optional information.</param>
        /// <param name="indexingInfoUsage">Content indexing information.</param>
        /// <param name="onError">What to do when there is an error or incompatibility in an object.</param>
        /// <returns>Resolved information of the objects.</returns>
        /// <exception cref="AdapterSpecificException">Object information retrieval caused a connector-specific exception.</exception>
        public IEnumerable<MappedObjectInfoAndProperties> GetObjectDataFromSingleProviderIfAvailable(CallContext ctx, string externalRepository, List<ObjectVersionIdentity> externalIds, ObjectDataRequestFlags requiredData, ObjectDataRequestFlags optionalData, RequestPartUsage indexingInfoUsage, ErrorHelper.OnError onError)
        {
            // The location may be required if all the files are required.
            // Note that if it is not given but the file properties were required, that thing will fail with an error in the actual operation.
            LocationRequired userTempLoc = ((requiredData.PropertyValuesRequested || optionalData.PropertyValuesRequested || (indexingInfoUsage != RequestPartUsage.Unnecessary && CyviRel.Common.FlaggedFeatures.Server.SearchInExternalViewFolder))
                ? LocationRequired.Yes
                : LocationRequired.No);

            return Scope.ForObjectsWithErrors(ctx, new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData), externalRepository, externalIds, OperationPreconditions.None, userTempLoc,
                (IReadOnlyCollection<ObjectVersionIdentity> ids, RepositoryConnectorContext context) =>
                {
                    var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
                    if (requiredData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Required, null);
                    }
                    else if (optionalData.PropertyValuesRequested)
                    {
                        request.SetPropertiesRequest(RequestPartUsage.Optional, null);
                    }
                    if (requiredData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.AclRequested)
                    {
                        request.SetPermissionsRequest(RequestPartUsage.Optional);
                    }
                    request.SetIndexingInfoRequest(indexingInfoUsage);

                    if (userTempLoc == LocationRequired.Yes)
                    {
                        request.SetLocationRequest(RequestPartUsage.Required);

                        // File properties depend on object properties as well in some cases.
                        request.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    else if (requiredData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Required);
                    }
                    else if (optionalData.ObjectInfoRequested)
                    {
                        request.SetObjectInfoRequest(RequestPartUsage.Optional);
                    }

                    if (ids.Count > 0)
                    {
                        return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, Acl.ObjectAccess.Read, context);
                    }
                    else
                    {
                        return new List<ObjectVersionDataResponse>();
                    }
                },
                (IEnumerable<ObjectVersionDataResponse> result, RepositoryConnectorContext context) =>
                {
                    return MappingHelper.MapObjectDataToCyviRel(ctx, context, result, requiredData, optionalData, onError);
                });
        }   // func GetObjectDataFromSingleProviderIfAvailable

        /// <summary>
        /// Implements <see cref="GetObjectProperties"/> for objects of a single connection by resolving
        /// the external property names of the requested properties.
        /// </summary>
        /// <param name="externalIds">External identifiers of the objects for which data is queried.</param>
        /// <param name="propertyIds">Internal identifiers of the properties which will be retrieved.</param>
        /// <param name="locationUsage">How the folder ID is to be used.</param>
        /// <param name="context">The context of the current connection.</param>
        /// <param name="ctx">Call context.</param>
        /// <returns>Resolved information of the objects.</returns>
        /// <exception cref="AdapterSpecificException">Object property retrieval caused a connector-specific exception.</exception>
        private IEnumerable<ObjectVersionDataResponse> GetObjectInfoAndPropertiesFromSingleProvider(List<ObjectVersionIdentity> externalIds, IEnumerable<int> propertyIds, RequestPartUsage locationUsage, RepositoryConnectorContext context, CallContext ctx)
        {
            HashSet<string> objectTypeIdsOfInput = new HashSet<string>();
            foreach(var externalId in externalIds)
            {
                objectTypeIdsOfInput.Add(externalId.Type);
            }

            HashSet<string> propertyExtField = new HashSet<string>();
            foreach(string objectTypeId in objectTypeIdsOfInput)
            {
                MappedObjectTypeDeclaration mtd = null;
                if (context.MappedDeclaration.ObjectTypeNameMap.TryGetValue(objectTypeId, out mtd)
                    || context.MappedDeclaration.ObjectTypeNameMap.TryGetValue("*", out mtd))
                {
                    if (null == propertyIds || propertyIds.Count() == 0)
                    {
                        foreach (var p in mtd.ExtPropertyNameToPropertyDefId.Keys)
                        {
                            propertyExtField.Add(p);
                        }
                    }
                    else
                    {
                        foreach (var p in propertyIds)
                        {
                            string ext = "";
                            if (mtd.PropertyDefIdToExtPropertyName.TryGetValue(p, out ext))
                            {
                                propertyExtField.Add(ext);
                            }
                        }
                    }
                }
            }

            return GetObjectInfoAndPropertiesWithPermissionsFromSingleProvider(ctx, externalIds, propertyExtField.ToList(), locationUsage, RequestPartUsage.Unnecessary, RequestPartUsage.Unnecessary, context);
        }   // func GetObjectInfoAndPropertiesFromSingleProvider

        /// <summary>
        /// Retrieves object information, properties and optionally permissions of objects of a single connection.
        /// </summary>
        /// <param name="ctx">Call context.</param>
        /// <param name="externalIds">External identifiers of the objects for which data is queried.</param>
        /// <param name="propertiesToGet">External identifiers of properties which are needed.</param>
        /// <param name="locationUsage">How the folder ID is to be used.</param>
        /// <param name="permissionsUsage">How the permission information is to be used.</param>
        /// <param name="indexingInfoUsage">Content indexing information.</param>
        /// <param name="context">The context of the current connection.</param>
        /// <returns>Resolved information of the objects.</returns>
        /// <exception cref="AdapterSpecificException">Object information retrieval caused a connector-specific exception.</exception>
        private IEnumerable<ObjectVersionDataResponse> GetObjectInfoAndPropertiesWithPermissionsFromSingleProvider(CallContext ctx, List<ObjectVersionIdentity> externalIds, IEnumerable<string> propertiesToGet, RequestPartUsage locationUsage, RequestPartUsage permissionsUsage, RequestPartUsage indexingInfoUsage, RepositoryConnectorContext context)
        {
            var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties)
                .SetObjectInfoRequest(RequestPartUsage.Required)
                .SetPropertiesRequest(RequestPartUsage.Required, propertiesToGet)
                .SetLocationRequest(locationUsage)
                .SetPermissionsRequest(permissionsUsage)
                .SetIndexingInfoRequest(indexingInfoUsage);

            return ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, externalIds, request, Acl.ObjectAccess.Read, context);
        }   // func GetObjectInfoAndPropertiesWithPermissionsFromSingleProvider

        /// <summary>
        /// Ensures that all locations are set, or throws item-specific exceptions for those which did not have locations.
        /// </summary>
        /// <param name="context">The context for fetching item folder information.</param>
        /// <param name="responses">Non-error responses returned by an operation.</param>
        internal static void EnsureLocationsAreSet(RepositoryConnectorContext context, IEnumerable<IResponse> responses)
        {
            // Need to obtain the locations first.
            // Find all that are missing.
            var missingLocationResponses = responses
                .OfType<ObjectVersionDataResponse>()
                .WhereSuccessful()
                .Where(objData => !(objData is UpdatedObjectVersionDataResponse) || 
                (objData as UpdatedObjectVersionDataResponse).UnavailabilityReason == UnavailabilityReason.Available) // We already know the item has been deleted. No need to try to find the location.
                .Unwrap((r) => r.Result)
                .Where((objData) => null == objData.Location)
                .ToList();

            if (missingLocationResponses.Count > 0)
            {
                var parentFolderIds = missingLocationResponses
                    .Select(objData => objData.ObjectVersionInfo.ParentFolderId)
                    .Distinct();

                // Get locations for those missing.
                var locationsByFolderId = context.AcquireFolderSource().GetFoldersAsLocations(parentFolderIds.ToList())
                    .ToDictionary(location => location.Path.Folders.Last().Id);

                // Complete initialization of the response objects so that FilterObjectVersionData will work.
                foreach (var objectVersionData in missingLocationResponses)
                {
                    objectVersionData.Location = locationsByFolderId[objectVersionData.ObjectVersionInfo.ParentFolderId.Id];
                }
            }
        }   // func EnsureLocationsAreSet

        public IEnumerable<Term> GetSupportedTerms(CallContext callContext, string repositoryName, string baseTerm, TermRelationFlags flags)
        {
            return Scope.ForSystem(callContext, repositoryName, null, DenyUserInteraction.No, (RepositoryConnectorContext context) =>
            {
                List<Term> terms = new List<Term>();
                if (null == baseTerm)
                {
                    return terms;
                }

                var termLibrary = context.Connection.Target.GetTerminology(null);
                if (null == termLibrary)
                {
                    return terms;
                }

                var thesaurus = termLibrary.Thesaurus;
                if (null == thesaurus)
                {
                    return terms;
                }

                terms = TermHelper.GetTerms(baseTerm, flags, thesaurus);
                return terms;
            });
        }

        public void TestAuthentication(
            CallContext callContext,
            int userId,
            ExtensionAuthenticationSpecialUserType easut,
            string target,
            ExtensionAuthenticationResponse earData)
        {
            if (earData?.HasValidAuthenticationData() == true)
            {
                StoredConnection stored = null;
                this.TryGetConnection(target, out stored);
                if (null == stored)
                {
                    throw new NotFoundException(string.Format(ErrorStrings.ConnectionNotFound, target));
                }

                var props = new Dictionary<string, string>();
                foreach (var namedValue in earData.Output.Where(nv => nv.Value.DataType == DataType.Text))
                {
                    var asTypedValue = namedValue.Value;
                    props[namedValue.Name] = asTypedValue.Value.Text;
                }

                var user = new EffectiveUser(
                    easut,
                    userId,
                    EffectiveUser.ToAuthenticationReason(easut));

                var callContextUser = new Extensibility.Hosting.ExternalRepositories.HostCyviRelUserInfo(callContext.CallInformation.SpecialUserType.ToCyviRelUserType(), callContext.CallInformation.UserID);

                var refreshCallback = new RepositoryConnectorAuthenticationRefreshCallback(target, this.ServerVaultDataAccess, user);
                var connectionInfo = new Extensibility.Hosting.ExternalRepositories.HostRepositorySessionInformation(
                    new Extensibility.Authentication.AuthenticationData(
                        earData.ConfigurationName,
                        new Extensibility.Authentication.AuthenticationProperties(props)),
                    user.AuthenticationReason,
                    refreshCallback,
                    callContextUser);

                var session = stored.Connection.Open(connectionInfo);

                if (null == session)
                {
                    throw new InvalidOperationException(ErrorStrings.FailedToCreateSession);
                }

                if (!refreshCallback.AuthenticationDataUpdated)
                {
                    // The session did not store the authentication data itself, so store it here with the user name.
                    var request = new HostUserDataRequest().SetUserInfo(RequestPartUsage.Required);

                    var userData = RemoteCallControl.Extended(() => session.GetCurrentUserData(request));
                    string maybeUserName = userData.UserInfo.UserName;

                    this.ServerVaultDataAccess.AddOrUpdateExtensionAuthentication(
                        userId, easut, target, maybeUserName, earData);
                }

                if (easut == ExtensionAuthenticationSpecialUserType.IndexerUser)
                {
                    var connection = RepositoryConnection.CreateActive(target, AuthenticationHelper.IsBackgroundUserAccessible(target, stored.ConnectionHandle, this.ServerVaultDataAccess));
                    ContentIndexerCollection newContentIndexers = this.contentIndexers;
                    newContentIndexers.CreateOrUpdateIndexersForConnection(connection, stored.ConnectionHandle, stored.ApplicationContext);

                    // Must be done in background otherwise we may deadlock by ingress channel deadlock:
                    // 1) Signaling indexing options change must read the vault
                    // 2) To read the vault, an attempt to connect into the host is made
                    // 3) To connect into the host, processing of this plugin method must end
                    // 4) This method has not ended yet; it waits for the vault read
                    Task.Run(() => this.ServerVaultDataAccess.NotifyIndexingOptionsChange(CallContext.Background.CallInformation, target));
                }

                (session as IDisposable)?.Dispose();
            }
            else
            {
                throw new ArgumentException(ErrorStrings.NoAuthenticationData);
            }
        }

        public IEnumerable<ExtensionAuthenticationTarget> GetAuthenticationTargets(CallContext callContext)
        {
            List<ExtensionAuthenticationTarget> featureSet = new List<ExtensionAuthenticationTarget>();

            foreach (var repositoryConnection in this.connections.GetActiveConnections())
            {
                var connectorInfo = repositoryConnection.Value.Connection.Declaration;

                if (repositoryConnection.Value.Connection.CanOpenSessions)
                {
                    var target = new ExtensionAuthenticationTarget();

                    var authenticationMode = connectorInfo.AuthenticationMode;
                    if (authenticationMode == ExtensionAuthenticationMode.RequiredAndEnabled)
                    {
                        target.RequiresUserSpecificAuthentication = true;
                    }
                    else
                    {
                        target.RequiresUserSpecificAuthentication = false;
                    }

                    if (callContext.IsBackgroundUser())
                    {
                        target.PluginInfos = AuthenticationHelper.ConvertPluginInfos(repositoryConnection.Value.ConnectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.UnknownReason));
                    }
                    else if (authenticationMode == ExtensionAuthenticationMode.RequiredButCommonAlsoEnabled)
                    {
                        target.PluginInfos = AuthenticationHelper.ConvertPluginInfos(repositoryConnection.Value.ConnectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.BackgroundUserLongRunning));
                    }
                    else if (authenticationMode == ExtensionAuthenticationMode.RequiredAndEnabled)
                    {
                        target.PluginInfos = AuthenticationHelper.ConvertPluginInfos(repositoryConnection.Value.ConnectionHandle.GetSupportedAuthenticationsOrEmpty(AuthenticationReason.InteractiveUse));
                    }

                    var discoveredProperties = repositoryConnection.Value.Connection.GetConnectionInfo();

                    target.DisplayName = connectorInfo.DisplayName;
                    target.ID = repositoryConnection.Key;
                    target.IconID = discoveredProperties.IconId;

                    featureSet.Add(target);
                }
            }

            return featureSet;
        }

        /// <summary>
        /// Switch to a different credential and / or a different MF user account.
        /// Credential must already exist before.
        /// </summary>
        /// <param name="callContext">M-Files call context which discloses information about the current M-Files user.</param>
        /// <param name="target">Extension authentication target key.</param>
        /// <returns></returns>
        public void LoginAsDifferentUser(CallContext callContext, string target)
            => this.Scope.ForSystem<bool>(callContext, target, null, ExplicitLogin.Yes, DenyUserInteraction.No, context => true);

        /// <summary>
        /// Login using authentication data provided by the M-Files Server extension.
        /// </summary>
        /// <param name="callContext">M-Files call context.</param>
        /// <param name="target">Target whose authentication is handled.</param>
        /// <param name="earData">Data which has been provided by an M-Files Server extension.</param>
        /// <returns></returns>
        public void LoginWithExtensionAuthentication(CallContext callContext, string target, ExtensionAuthenticationResponse earData)
            => this.Scope.ForSystem<bool>(callContext, target, earData, DenyUserInteraction.No, context => true);

        /// <summary>
        /// Innternal implementation of logging out.
        /// </summary>
        /// <param name="callContext">M-Files call context.</param>
        /// <param name="target">Target connection to logout from.</param>
        /// <param name="userId">User account to sign out from.</param>
        /// <param name="easut">Special user.</param>
        /// <returns></returns>
        public void Logout(CallContext callContext, string target, int userId, ExtensionAuthenticationSpecialUserType easut)
        {
            StoredConnection stored = null;
            this.TryGetConnection(target, out stored);
            if (null == stored)
            {
                throw new NotFoundException(string.Format(ErrorStrings.ConnectionNotFound, target));
            }

            var authenticationType = AuthenticationHelper.GetExtensionAuthenticationType(target, stored.ConnectionHandle);
            if (authenticationType != ExtensionAuthenticationMode.RequiredAndEnabled)
            {
                throw new InvalidOperationException(ErrorStrings.NoLoginWithoutUserSpecificAuthentication);
            }

            switch (callContext.CallInformation.SpecialUserType)
            {
                case ExtensionAuthenticationSpecialUserType.CommonUser:
                    throw new InvalidOperationException(ErrorStrings.NoLogoutAsCommonUser);
                case ExtensionAuthenticationSpecialUserType.IndexerUser:
                    throw new InvalidOperationException(ErrorStrings.NoLogoutAsIndexerUser);
                case ExtensionAuthenticationSpecialUserType.PermissionsUser:
                    throw new InvalidOperationException(ErrorStrings.NoLogoutAsPermissionsUser);
                default:
                    break;
            }

            this.Scope.ForSystemByUserExistingOnly<bool>(callContext, target, context => 
            {
                context.Detach().Dispose();
                return true;
            });
        }

        /// <summary>
        /// Implements querying whether the currently logged in user is currently logged in the external system
        /// without requesting any re-authentications.
        /// </summary>
        /// <param name="callContext">M-Files call context.</param>
        /// <param name="target">Target connection to logout from.</param>
        /// <returns>The result of the operation.</returns>
        public bool IsLoggedIn(CallContext callContext, string target)
        {
            try
            {
                return this.Scope.ForSystem<bool>(callContext, target, null, DenyUserInteraction.Yes, context => true);
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Predicate for deciding whether we can retrieve information only from the in-mem cache.
        /// </summary>
        /// <param name="propertyIds"></param>
        /// <returns></returns>
        private bool CanGetPropertiesLocally(IList<int> propertyIds)
        {
            return propertyIds?.All(id => id == 102) == true;
        }

        /// <summary>
        /// Retrieves information about the icons of a connection. 0 means default.
        /// </summary>
        /// <param name="connectionId">The connection ID for which to get the icon.</param>
        /// <returns>The icon ID.</returns>
        private string GetIconId(string connectionId)
        {
            return this.GetConnection(connectionId, true).Connection.GetConnectionInfo().IconId;
        }

        /// <summary>
        /// Gets the groups from the external repository.
        /// </summary>
        /// <param name="ctx">The call context.</param>
        /// <exception cref="OperationCanceledException">
        /// The operation was cancelled while <see cref="StopToken"/> was not signalled.
        /// </exception>
        public void UpdateGroups(CallContext ctx)
        {
            try
            {
                UpdateGroupsIfRunning(ctx);
            }
            catch (OperationCanceledException)
            {
                // Cancellation caused by stopping the host is expected.
                if (!this.StopToken.IsCancellationRequested)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the subject members from the external repository.
        /// </summary>
        /// <param name="ctx">The call context.</param>
        /// <param name="subject">The specified subject.</param>
        /// <returns>A collection of key-value pairs.</returns>
        /// <exception cref="NotFoundException">The connection specified does not exist.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.AdapterSpecificException">Connector returned an error.</exception>
        public Dictionary<string, string> GetSubjectProperties(CallContext ctx, RepositoryAclSubject subject)
        {
            // Return empty when we are still starting up. The startup sequence expects failures to not be allowed.
            if (ctx.SpecialUserType == ExtensionAuthenticationSpecialUserType.IndexerUser)
            {
                StoredConnection stored;
                if (this.connections.TryGetConnection(subject.RepositoryName, out stored))
                {
                    if(!AuthenticationHelper.IsBackgroundUserAccessible(subject.RepositoryName, stored.ConnectionHandle, this.ServerVaultDataAccess))
                    {
                        // Else we still warm up; do not error out.
                        return new Dictionary<string, string>();
                    }
                }
            }

            return Scope.ForSystem(ctx, subject.RepositoryName, null, DenyUserInteraction.No, (context) =>
            {
                // Get the configured automatic association methods declared.
                var automaticKeys = context.Declaration.Target.AssociationOptions.AssociationMethods
                    .Where(method => method.Enabled)
                    .Select(method => method.Name)
                    .ToList();

                var source = context.Session as IUserDataSource;

                if (0 == automaticKeys.Count || null == source)
                {
                    return new Dictionary<string, string>();
                }

                SubjectAssociationPropertyCollection associationProperties = null;

                if (subject.RepositorySubjectType == CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.User)
                {
                    var request = new HostUserDataRequest().SetAssociationProperties(RequestPartUsage.Required);

                    associationProperties = source.GetUserData(new[] { new UserIdentity(subject.RepositorySubjectId) }, request)?.FirstOrDefault()?.Result?.AssociationProperties;
                }
                else if (subject.RepositorySubjectType == CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.UserGroup)
                {
                    var request = new HostUserGroupDataRequest(context.Declaration.Target).SetAssociationProperties(RequestPartUsage.Required);

                    associationProperties = source.GetUserGroupData(new[] { new UserGroupIdentity(subject.RepositorySubjectId) }, request)?.FirstOrDefault()?.Result?.AssociationProperties;
                }

                if (null == associationProperties)
                {
                    return new Dictionary<string, string>();
                }
                else
                {
                    return associationProperties
                        .Where(prop => automaticKeys.Contains(prop.Name))
                        .ToDictionary(prop => prop.Name, prop => prop.Value);
                }
            });
        }

        /// <summary>
        /// Gets a single content item in a single request.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="quickIndexingObjects">Objects managed by the call.</param>
        /// <returns>The data.</returns>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.DataMappingException">Data mapping failed.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.AdapterSpecificException">Adapter-specific error.</exception>
        public IndexingResults<MetadataIndexingResult> GetQuickIndexingObjectDataForMix(IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexingObjects)
        {
            return this.contentIndexers.GetQuickIndexingObjectDataForMix(indexingRequest, quickIndexingObjects);
        }

        /// <summary>
        /// Gets a single item's fixable files in a single request.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="quickIndexingObjects">Objects managed by the call.</param>
        /// <param name="includeFullSetOfFileIDs">Whether to return full fileID set about file-based documents, or only the first one.</param>
        public IndexingResults<FileDataIndexingResult> GetQuickIndexingFileDataForFix(IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexingObjects, bool includeFullSetOfFileIDs)
        {
            return this.contentIndexers.GetQuickIndexingObjectDataForFix(indexingRequest, quickIndexingObjects, includeFullSetOfFileIDs);
        }

        /// <summary>
        /// Gets a single item's indexable info in a single request.
        /// </summary>
        /// <param name="indexingRequest">The request for indexing information.</param>
        /// <param name="quickIndexingObjects">Objects managed by the call.</param>
        public IndexingResults<CombinedIndexingResult> GetQuickIndexingDataForIx(IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexingObjects)
        {
            return this.contentIndexers.GetQuickIndexingObjectDataForIx(indexingRequest, quickIndexingObjects);
        }

        /// <summary>
        /// Implements the group updates if we are running.
        /// </summary>
        /// <param name="ctx">The call context.</param>
        /// <exception cref="OperationCanceledException">
        /// <see cref="StopToken"/> was signalled.
        /// </exception>
        private void UpdateGroupsIfRunning(CallContext ctx)
        {
            foreach (var repositoryConnection in this.connections.GetActiveConnections())
            {
                if (repositoryConnection.Value.Connection.CanOpenSessions)
                {
                    var repositoryName = repositoryConnection.Key;

                    if (AuthenticationHelper.IsBackgroundUserAccessible(repositoryName, repositoryConnection.Value.ConnectionHandle, ServerVaultDataAccess))
                    {
                        this.StopToken.ThrowIfCancellationRequested();

                        Scope.ForSystem(ctx, repositoryName, null, DenyUserInteraction.No, (context) =>
                        {
                            if (!context.Declaration.Target.AssociationOptions.GroupReplication)
                            {
                                // User may disable group replication via the declaration.
                                return false;
                            }

                            var userGroupSource = context.Session as IUserDataSource;
                            if (null == userGroupSource)
                            {
                                // Source isn't supported.
                                return false;
                            }

                            var request = new HostUserGroupDataRequest(context.Declaration.Target)
                                .SetUserGroupInfoRequest(RequestPartUsage.Required)
                                .SetUserGroupMembersRequest(RequestPartUsage.Required);

                            var groups = RemoteCallControl.NoTimeout(() => userGroupSource.GetAllUserGroupData(request))
                                .Select(gd => GroupDataToRepositoryGroupInfo(context, gd));

                            this.StopToken.ThrowIfCancellationRequested();

                            // Update the groups. We ignore errors.
                            try
                            {
                                ServerVaultDataAccess.UpdateGroups(ctx.CallInformation, repositoryName, groups);
                            }
                            catch (Exception e)
                            {
                                this.ApplicationHost.ErrorReporter.ReportError(repositoryConnection.Value.GetConnectionFullNameAndId(), new ApplicationException(string.Format(ErrorStrings.UpdatingUserGroupsFailed, e.Message), e));
                            }

                            return true;
                        });
                    }
                }
            }
        }   // func UpdateGroupsIfRunning

        /// <summary>
        /// Converts <see cref="UserGroupData"/> to <see cref="RepositoryUserGroup"/>.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="groupData">The user group data.</param>
        /// <returns>The repository user group.</returns>
        private RepositoryUserGroup GroupDataToRepositoryGroupInfo(RepositoryConnectorContext context, UserGroupData groupData)
        {
            var result = new RepositoryUserGroup();
            result.RepositoryName = context.ConnectionId;
            result.RepositoryDisplayName = context.Declaration.Target.DisplayName;
            result.RepositoryGroupId = groupData.UserGroupInfo.Identity.Id;
            result.RepositoryGroupName = groupData.UserGroupInfo.Name;
            result.RepositoryGroupType = CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.UserGroup;

            var members = new HashSet<string>();
            foreach (var grp in groupData.Members.Groups)
            {
                if (members.Add(grp.Identity.Id))
                {
                    result.Members.Add(SubjectToRepositorySubject(context, grp));
                }
            }

            foreach (var user in groupData.Members.Users)
            {
                if (members.Add(user.Identity.Id))
                {
                    result.Members.Add(SubjectToRepositorySubject(context, user));
                }
            }

            return result;
        }

        /// <summary>
        /// Converts a subject into a repository subject.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="subject">The subject to convert.</param>
        /// <returns>The subject, converted.</returns>
        private RepositoryAclSubject SubjectToRepositorySubject(RepositoryConnectorContext context, Subject subject)
        {
            return new RepositoryAclSubject
            {
                RepositoryName = context.ConnectionId,
                RepositoryDisplayName = context.Declaration.Target.DisplayName,
                RepositorySubjectId = subject.Identity.Id,
                RepositorySubjectType = (subject.SubjectType == SubjectType.User) ? CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.User : CyviRel.Common.Types.Acl.AccessControlEntrySubjectType.UserGroup,
                RepositorySubjectName = subject.Name,
            };
        }

        /// <summary>
        /// Obtains information about repository connections from an extension using an appdomain.
        /// </summary>
        /// <param name="adminVault">The vault to use for browsing M-Files applications.</param>
        /// <param name="serviceHandle">The service instance to query.</param>
        /// <param name="appContext">The context of the application that is the "owner" of the instance.</param>
        public void CreateConnectionsFromService(MFilesAPI.Vault adminVault, RemoteRef<IService> serviceHandle, IApplicationContext appContext)
        {
            this.connections.CreateConnectionsFromService(adminVault, serviceHandle, appContext);
        }

        /// <summary>
        /// Invokes <see cref="ConnectionCache.GetConnection(string,bool)"/> from separate appdomain.
        /// </summary>
        /// <param name="connectionId">See parent method.</param>
        /// <param name="throwExceptionIfNotFound">See parent method.</param>
        /// <returns>See parent method.</returns>
        public StoredConnection GetConnection(string connectionId, bool throwExceptionIfNotFound)
            => this.connections.GetConnection(connectionId, throwExceptionIfNotFound);

        public RepositoryConnectorContext GetContext(CallContext ctx, string target)
            => this.Scope.ForSystem<RepositoryConnectorContext>(ctx, target, null, DenyUserInteraction.No, context => context.Detach());

        /// <summary>
        /// Exposes the session cache in the extension host.
        /// The extension host is not pleased about this and does its
        /// best to hide this functionality from the rest of the code.
        /// </summary>
        /// <returns>The probe.</returns>
        public SessionCacheProbe ProbeSessionCache()
        {
            return Scope.ProbeSessionCache();
        }

        /// <summary>
        /// Exposes the connection cache in the extension host.
        /// </summary>
        /// <returns>The probe.</returns>
        public ConnectionCacheProbe ProbeConnectionCache()
        {
            return new ConnectionCacheProbe(this.connections);
        }

        #region IDisposable Support
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    contentIndexers.Dispose();
                    events.Dispose();
                    stop.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // This code added to correctly implement the disposable pattern.
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Compares property values by their property definition.
        /// </summary>
        private class PropertyDefEqualityComparer : IEqualityComparer<CyviRel.Common.Types.PropertyValue>
        {
            public bool Equals(CyviRel.Common.Types.PropertyValue x, CyviRel.Common.Types.PropertyValue y)
            {
                return x.PropertyDef == y.PropertyDef;
            }

            public int GetHashCode(CyviRel.Common.Types.PropertyValue obj)
            {
                return obj.PropertyDef.GetHashCode();
            }
        }
    }
}
