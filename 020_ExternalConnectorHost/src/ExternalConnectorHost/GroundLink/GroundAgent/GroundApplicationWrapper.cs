/*
 * Wraps a locally hosted vault application so that a remote agent can reach its connector services
 * over a remoting channel. Initialize creates the local application, checks it for compatibility,
 * loads settings and starts the remoting client. When the client raises Connected, the wrapper
 * registers itself with the cloud agent. Later InitializeRemoteServices calls create a second,
 * remote application instance and collect its repository and external object type services and
 * connections into RemoteServiceInfo records. One status object, connectorInfo, is updated
 * throughout and served as an application extension. Disconnect, the Disconnected event,
 * Reinitialize and Uninitialize tear down the remote instance, stop connection tracing and cancel
 * the lifetime sponsor, and StartReconnect restarts the client after a delay.
 */
using CrossDomain = CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.Common;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.GroundLink;
using MFilesAPI;
using CyviRel.GroundLink;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent {
    /// <summary>
    /// LocalApp, LocalAppContext, AppFactory, Logger and PermanentVault used below come from
    /// GroundApplicationWrapperBase; the wrapper adds a second, remote instance of the same
    /// application.
    /// </summary>
    public class GroundApplicationWrapper : GroundApplicationWrapperBase, IGroundApplicationV1, IGroundApplicationV2, IGroundExternalObjectTypes, IApplicationExtensionService {
        /// <summary>
        /// Loads and validates GroundAgentSettings from the vault; when the constructor gets null,
        /// a GroundAgentSettingsHelper is used.
        /// </summary>
        private SettingsHelper<GroundAgentSettings> settingsHelper;
        /// <summary>
        /// Filled through the out parameter of CreateAndInitializeRemoteApplication;
        /// UninitializeRemoteApp builds its operation context from it and resets it to null.
        /// </summary>
        private VaultApplicationInfo remoteAppContext;
        /// <summary>
        /// Holds only connections whose tracing actually started, keyed by connection id;
        /// StopAllConnectionLogging walks it and then empties it.
        /// </summary>
        private Dictionary<string, string> tracedConnectionNamesById = new Dictionary<string, string>();

        /// <summary>
        /// Every remote service and connection is registered here; a new sponsor replaces the old
        /// one on each remote initialization, and it is cancelled on teardown and in the finalizer.
        /// </summary>
        private CancelableServerSideSponsor serviceSponsor;

        private Extensibility.Applications.IServerAccess remoteServerAccess;
        private CrossDomain.RemoteRef<Extensibility.Applications.IServerAccess> legacyRemoteServerAccessHandle;

        private GroundLinkRemotingClient remotingClient;
        /// <summary>
        /// Result of settingsHelper.IsValid for the last loaded settings; one of the three
        /// conditions in ConnectionAllowed.
        /// </summary>
        private bool settingsValid;
        /// <summary>
        /// Snapshot of Settings.CloudVault taken at Initialize and Reinitialize;
        /// ServerShouldStopOnReinitialization compares new settings against it.
        /// </summary>
        private CyviRelConnectionConfiguration cloudVaultSettings;

        private bool createFileTraceListener;

        /// <summary>
        /// Both managers are rebuilt on every Initialize and Reinitialize, so they always see the
        /// latest Settings; they are null until Initialize runs.
        /// </summary>
        private StagedConfigurationManager stagedConfManager;
        private ExtensionMethodInterceptor extMethodInterceptor;

        /// <summary>
        /// Created once in the constructor, so GetExtension hands out the same object that
        /// SetStatus and the remote initialization keep updating.
        /// </summary>
        private readonly GroundLinkStatusInfo connectorInfo;

        /// <summary>
        /// Cross-domain wrapper around the error reporter; its Target is handed to TraceHelper when
        /// tracing starts or stops.
        /// </summary>
        private CrossDomain.RemoteRef<ProviderErrorReporting> errorReporterHandle;

        /// <summary>
        /// Returns the one status extension whatever extensionType is passed; its id string must
        /// match the case in GetExtension.
        /// </summary>
        public IEnumerable<ExtensionInfo> GetExtensionInfos(string extensionType) {
            return new List<ExtensionInfo>() {
                new ExtensionInfo("CyviRel.ExternalConnectorHost.GroundLink.GroundLinkStatusInfo", null, "Connector Status", "GroundLink Connector Status", "MF_GL_STATUS")
            };
        }
        /// <summary>
        /// Only the status extension id yields an object, the shared connectorInfo; any other type
        /// gets null.
        /// </summary>
        public ApplicationExtension GetExtension(string extensionType, string instanceId, object configuration) {
            switch (extensionType) {
                case "CyviRel.ExternalConnectorHost.GroundLink.GroundLinkStatusInfo":
                    return connectorInfo;
                default:
                    return null;
            }
        }

        public GroundAgentSettings Settings { get; private set; }
        public bool Supported { get; private set; }
        public ApplicationBase RemoteApp { get; private set; }

        /// <summary>
        /// Remoting client, settings helper and logger are optional so other instances can be
        /// supplied; the status object is bound to whichever remoting client ends up in use.
        /// </summary>
        public GroundApplicationWrapper(GroundApplicationFactory appFactory, ProviderErrorReporting errorReporter, SettingsHelper<GroundAgentSettings> settingsHelper = null, GroundLinkRemotingClient remotingClient = null, GroundLinkLogger logger = null, bool createFileTraceListener = true) : base(appFactory, logger) {
            errorReporterHandle = CrossDomain.RemoteRef.Wrap(errorReporter);
            this.settingsHelper = settingsHelper ?? new GroundAgentSettingsHelper();
            this.remotingClient = remotingClient ?? new GroundLinkRemotingClient(Logger);
            this.connectorInfo = new GroundLinkStatusInfo(this.remotingClient);
            this.createFileTraceListener = createFileTraceListener;
        }

        /// <summary>
        /// Cancels the sponsor so remote objects registered with it are no longer kept alive once
        /// the wrapper is collected.
        /// </summary>
        ~GroundApplicationWrapper() {
            serviceSponsor?.Cancel();
        }

        /// <summary>
        /// Collects every reason the local application cannot be hosted rather than stopping at the
        /// first. Example: an application with one repository service that lacks
        /// IServiceCustomCommands yields the list [AppNotSupported,
        /// IServiceCustomCommandsNotImplemented], Supported becomes false and the Incompatible flag
        /// is set.
        /// </summary>
        private void ResolveSupported() {
            var errors = new List<string>();
            string licenseDetails = null;
            // An application that is not ILicensedApplication is treated as validly licensed.
            var licenseStatus = MFApplicationLicenseStatus.MFApplicationLicenseStatusValid;
            var licensed = LocalApp as ILicensedApplication;
            if (licensed != null) {
                licenseStatus = licensed.GetApplicationLicenseStatus(null);
            }
            // Both Valid and GracePeriod count as licensed; any other status adds an error and
            // captures the license details, with null turned into an empty string.
            if (licenseStatus != MFApplicationLicenseStatus.MFApplicationLicenseStatusValid && licenseStatus != MFApplicationLicenseStatus.MFApplicationLicenseStatusGracePeriod) {
                errors.Add(Strings.GroundLink_InvalidAppLicense);
                licenseDetails = licensed.GetApplicationLicenseDetails(null) ?? "";
            }
            // The application must implement IAlternateVaultConfigurable and also report itself as
            // configurable; implementing the interface alone is not enough.
            if (LocalApp == null || !(LocalApp is IAlternateVaultConfigurable && (LocalApp as IAlternateVaultConfigurable).IsAlternateVaultConfigurable)) {
                errors.Add(Strings.GroundLink_IAlternateVaultConfigurableNotImplemented);
            }
            // No flag argument is passed here, so external object type services count only when
            // the F1942_EOT feature flag is on.
            var supportedServices = LocalApp.Services.Where(s => s != null && IsSupportedServiceType(s)).ToArray();
            if (supportedServices.Length < 1) {
                errors.Add(Strings.GroundLink_AppHasNoSupportedServices);
            } else if (supportedServices.Any(s => !(s is IServiceCustomCommands))) {
                errors.Add(Strings.GroundLink_IServiceCustomCommandsNotImplemented);
            }
            // A supported service whose Guid equals the application's own Guid is rejected.
            if (supportedServices.Any(s => s.Guid == LocalAppContext.Guid)) {
                errors.Add(Strings.GroundLink_ServerGuidSameAsAppGuid);
            }
            // On success the Incompatible bit is cleared with AND NOT, leaving other flags intact,
            // and the errors and license error are reset to empty.
            if (0 == errors.Count) {
                Supported = true;
                connectorInfo.Flags &= ~GroundLinkStatusFlags.Incompatible;
                connectorInfo.Errors = errors;
                connectorInfo.LicenseError = "";
            } else {
                Supported = false;
                // The heading goes first, and Join puts each reason on its own line after a dash.
                errors.Insert(0, Strings.GroundLink_AppNotSupported);
                Logger.Warn(String.Join($"{Environment.NewLine} - ", errors));
                SetStatus(GroundLinkStatusFlags.Incompatible, true, errors, licenseDetails);
            }
        }

        /// <summary>
        /// This identity is sent to the cloud agent both when registering and when disconnecting.
        /// </summary>
        public RemoteApplicationInfo GetInfo() {
            return new RemoteApplicationInfo() {
                VaultGuid = Guid.Parse(LocalAppContext.PermanentVault.GetGUID()),
                VaultName = LocalAppContext.PermanentVault.Name,
                ApplicationGuid = LocalAppContext.Guid,
                ApplicationName = LocalAppContext.Name,
                ConnectionSettings = Settings.GetConnectionSettings(),
                RemotingId = (new RemotingServicesOperations().GetServerIdentity())
            };
        }
        /// <summary>
        /// Current UTC time formatted with the thread's culture, used as a liveness reply.
        /// </summary>
        public string Ping() {
            return DateTime.UtcNow.ToString();
        }

        /// <summary>
        /// Only repository connector services are kept. The flag is left at its default of false,
        /// so external object type services are already dropped inside the shared routine.
        /// </summary>
        public Dictionary<RemoteServiceInfo, IRepositoryConnectorService> InitializeRemoteRepositoryServices(IOperationContext operationContext, Extensibility.Applications.IServerAccess serverAccess) {
            var services = InitializeRemoteServicesImpl(operationContext, serverAccess);
            var result = new Dictionary<RemoteServiceInfo, IRepositoryConnectorService>();
            foreach (var p in services) {
                if (p.Value is IRepositoryConnectorService service)
                    result.Add(p.Key, service);
            }
            return result;
        }

        /// <summary>
        /// Always returns an empty dictionary; external object type services come through
        /// InitializeRemoteServices.
        /// </summary>
        [Obsolete("Use InitializeRemoteServices() instead.")]
        public Dictionary<RemoteServiceInfo, IExternalObjectTypeService> InitializeRemoteObjectTypeServices(IOperationContext operationContext, Extensibility.Applications.IServerAccess serverAccess) {
            return new Dictionary<RemoteServiceInfo, IExternalObjectTypeService>();
        }

        /// <summary>
        /// External object type services are included only when the F1942_EOT feature flag is set.
        /// </summary>
        public Dictionary<RemoteServiceInfo, IService> InitializeRemoteServices(IOperationContext operationContext, Extensibility.Applications.IServerAccess serverAccess) {
            return InitializeRemoteServicesImpl(operationContext, serverAccess, allowEotServices: CyviRel.Common.FlaggedFeatures.Server.F1942_EOT);
        }

        /// <summary>
        /// Order matters: the old sponsor is cancelled before a new one replaces it, and the server
        /// access is stored before the remote instance is created with it.
        /// </summary>
        private Dictionary<RemoteServiceInfo, IService> InitializeRemoteServicesImpl(IOperationContext operationContext, Extensibility.Applications.IServerAccess serverAccess, bool allowEotServices = false) {
            try {
                legacyRemoteServerAccessHandle = new CrossDomain.RemoteRef<Extensibility.Applications.IServerAccess>(serverAccess);
                serviceSponsor?.Cancel();
                serviceSponsor = new CancelableServerSideSponsor();
                remoteServerAccess = serverAccess;
                RemoteApp = AppFactory.CreateAndInitializeRemoteApplication(LocalAppContext, operationContext, serverAccess, out remoteAppContext);

                // Unlike ResolveSupported, a bad remote license only records the details and logs
                // a warning; initialization goes on.
                var licenseStatus = MFApplicationLicenseStatus.MFApplicationLicenseStatusValid;
                string remoteLicenseDetails = null;
                var licensed = RemoteApp as ILicensedApplication;
                if (licensed != null) {
                    licenseStatus = licensed.GetApplicationLicenseStatus(null);
                    remoteLicenseDetails = licensed.GetApplicationLicenseDetails(null);
                }

                connectorInfo.VaultName = operationContext.TransactionVault.Name;
                connectorInfo.VaultGuid = operationContext.TransactionVault.GetGUID();
                if (licenseStatus != MFApplicationLicenseStatus.MFApplicationLicenseStatusValid && licenseStatus != MFApplicationLicenseStatus.MFApplicationLicenseStatusGracePeriod) {
                    connectorInfo.RemoteLicenseError = remoteLicenseDetails;
                    Logger.Warn(string.Format(Strings.GroundLink_InvalidAppLicenseRemote, licenseStatus, remoteLicenseDetails));
                }

                // Named values in the connector domains namespace are read once here and looked up
                // per service by its default domain definition key.
                var namedValues = PermanentVault.NamedValueStorageOperations.GetNamedValues(MFNamedValueType.MFNamedValueTypeNoInheritance, MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains);

                var result = new Dictionary<RemoteServiceInfo, IService>();
                // Services failing the type check are neither sponsored nor returned.
                foreach (var s in RemoteApp.Services) {
                    if (!IsSupportedServiceType(s, allowEotServices)) {
                        continue;
                    }
                    serviceSponsor.Register(s);
                    var serviceInfo = GetRemoteServiceInfo(operationContext, LocalAppContext, s);
                    // A RemoteServiceInfo instance is the dictionary key, so callers look services
                    // up by that object.
                    result[serviceInfo] = s;
                    // Settings -> default connection settings
                    string key = serviceInfo.GetDefaultDomainDefinitionKey();
                    if (namedValues.Contains(key)) {
                        serviceInfo.DomainDefinition = namedValues[key] as string;
                    }
                    // Connection Dashboard -> connection status
                    connectorInfo.Connections.Clear();
                    foreach (var c in serviceInfo.Connections) {
                        var connInfo = JObject.Parse(c.Item1).ToObject<RemoteConnectionInfo>();
                        var success = stagedConfManager.GetStagedConfiguration(s, connInfo.Id, out string effectiveConfiguration);
                        // A failed connection has a null Item2 and is shown as unable to open
                        // sessions; the last argument tells whether a staged configuration was
                        // found for it.
                        connectorInfo.SetConnection(connInfo.Id, connInfo.Name, c.Item2?.CanOpenSessions ?? false, success);
                    }
                    foreach (var c in serviceInfo.EotConnections) {
                        var connInfo = JObject.Parse(c.Item1).ToObject<RemoteConnectionInfo>();
                        var success = stagedConfManager.GetStagedConfiguration(s, connInfo.Id, out string effectiveConfiguration);
                        // For object type connections, the enabled state comes from the
                        // declaration and counts only when it is explicitly true.
                        connectorInfo.SetConnection(connInfo.Id, connInfo.Name, c.Item2?.Declaration?.Enabled == true, success);
                    }
                    // Dashboard -> status
                    SetStatus(flags: GroundLinkStatusFlags.Connected);
                }
                return result;
            } catch (Exception e) {
                Logger.Error(Strings.GroundLink_InitializeRemoteAppFailed, e);
                throw;
            }
        }

        /// <summary>
        /// Identity fields come from the given application context, the local one at the call site,
        /// and the service type decides which connection list is filled. A connection that fails to
        /// open still gets an entry holding placeholder info and a null connection, so it stays
        /// visible in the status display.
        /// </summary>
        private RemoteServiceInfo GetRemoteServiceInfo(IOperationContext operationContext, IApplicationContext appContext, IService service) {
            var serviceInfo = new RemoteServiceInfo() {
                VaultGuid = Guid.Parse(appContext.PermanentVault.GetGUID()),
                VaultName = appContext.PermanentVault.Name,
                ApplicationGuid = appContext.Guid,
                ApplicationName = appContext.Name,
                Version = appContext.ApplicationInfo.Version,
                Description = appContext.ApplicationInfo.Description,
                Publisher = appContext.ApplicationInfo.Publisher,
                Guid = service.Guid,
                Name = service.Name,
                Connections = new List<Tuple<String, IRepositoryConnection>>()
            };
            if (service is IRepositoryConnectorService repService) {
                serviceInfo.ServiceType = ServiceType.RepositoryProvider;
                var repoService = (IRepositoryConnectorService)service;
                var connIds = repoService.GetRepositoryConnectionIds(operationContext, true);
                foreach (var connId in connIds) {
                    try {
                        var connection = repoService.CreateRepositoryConnection(operationContext, connId);
                        var connInfo = GetRemoteConnectionInfo(serviceInfo, connId, connection);
                        var serializedInfo = JsonConvert.SerializeObject(connInfo);
                        serviceInfo.Connections.Add(new Tuple<string, IRepositoryConnection>(serializedInfo, connection));
                        // Tracing and sponsorship apply only to connections that were created; the
                        // catch path does neither.
                        StartLoggingConnection(connInfo.Id, connInfo.Declaration);
                        serviceSponsor.Register(connection);
                    } catch (Exception ex) {
                        Logger.Error(Strings.GroundLink_ConnectionCreationFailed, ex);
                        var serializedInfo = JsonConvert.SerializeObject(GetRemoteConnectionInfo(serviceInfo, connId, null));
                        serviceInfo.Connections.Add(new Tuple<string, IRepositoryConnection>(serializedInfo, null));
                    }
                }
            } else if (service is IExternalObjectTypeService eotService) {
                serviceInfo.ServiceType = ServiceType.ExternalObjectTypePlugin;
                var objTypeService = (IExternalObjectTypeService)service;
                var connIds = objTypeService.GetConnectionIds(operationContext, true);
                foreach (var connId in connIds) {
                    try {
                        // The connection id is passed as a "Config=" prefixed string.
                        var connection = objTypeService.OpenConnection(operationContext, "Config=" + connId, true);
                        var serializedInfo = JsonConvert.SerializeObject(GetRemoteConnectionInfoEot(serviceInfo, connId, connection));
                        serviceInfo.EotConnections.Add(new Tuple<string, IExternalObjectTypeConnection>(serializedInfo, connection));
                        serviceSponsor.Register(connection);
                    } catch (Exception ex) {
                        Logger?.Error(Strings.GroundLink_ConnectionCreationFailed, ex);
                        var serializedInfo = JsonConvert.SerializeObject(GetRemoteConnectionInfoEot(serviceInfo, connId, null));
                        serviceInfo.EotConnections.Add(new Tuple<string, IExternalObjectTypeConnection>(serializedInfo, null));
                    }
                }
            }
            return serviceInfo;
        }

        /// <summary>
        /// With a null connection, an empty declaration and a ConnectionInfo of two empty strings
        /// stand in for the real values; ObjectTypeDeclaration is always null for repository
        /// entries.
        /// </summary>
        private RemoteConnectionInfo GetRemoteConnectionInfo(RemoteServiceInfo serviceInfo, string id, IRepositoryConnection connection) {
            SerializableRepositoryConnectorDeclaration procDecl;
            ConnectionInfo connInfo;
            if (connection != null) {
                procDecl = new SerializableRepositoryConnectorDeclaration(connection.Declaration);
                connInfo = connection.GetConnectionInfo();
            } else {
                procDecl = new SerializableRepositoryConnectorDeclaration();
                connInfo = new ConnectionInfo(string.Empty, string.Empty);
            }
            return new RemoteConnectionInfo() {
                VaultGuid = serviceInfo.VaultGuid,
                ApplicationGuid = serviceInfo.ApplicationGuid,
                ServiceGuid = serviceInfo.Guid,
                Id = id,
                Declaration = procDecl,
                ConnectionInfo = connInfo,
                ObjectTypeDeclaration = null
            };
        }
        /// <summary>
        /// Mirror of the repository version for object type connections: Declaration and
        /// ConnectionInfo are always null and ObjectTypeDeclaration is filled, empty when the
        /// connection is null.
        /// </summary>
        private RemoteConnectionInfo GetRemoteConnectionInfoEot(RemoteServiceInfo serviceInfo, string id, IExternalObjectTypeConnection connection) {
            SerializableExternalObjectTypeDeclaration procDecl;
            if (connection != null) {
                procDecl = new SerializableExternalObjectTypeDeclaration(connection.Declaration);
            } else {
                procDecl = new SerializableExternalObjectTypeDeclaration();
            }
            return new RemoteConnectionInfo() {
                VaultGuid = serviceInfo.VaultGuid,
                ApplicationGuid = serviceInfo.ApplicationGuid,
                ServiceGuid = serviceInfo.Guid,
                Id = id,
                Declaration = null,
                ConnectionInfo = null,
                ObjectTypeDeclaration = procDecl
            };
        }

        /// <summary>
        /// Tears down the remote instance and schedules a reconnect 10 * 1000 = 10,000 ms later.
        /// </summary>
        public void Disconnect() {
            Logger.Info(Strings.GroundLink_VaultDisconnecting);
            UninitializeRemoteApp();
            StartReconnect(10 * 1000);
        }
        /// <summary>
        /// RemoteApp gets PrepareToStop and then Uninitialize; failures are only logged as
        /// warnings, so tracing is still stopped and the fields are still cleared. With no remote
        /// instance, only the tracing, reset and sponsor steps run.
        /// </summary>
        private void UninitializeRemoteApp() {
            if (RemoteApp != null) {
                try {
                    var opContext = new OperationContext {
                        TransactionVault = remoteAppContext.PermanentVault
                    };
                    RemoteApp.PrepareToStop(opContext, remoteAppContext);
                    RemoteApp.Uninitialize(opContext, remoteAppContext);
                } catch (Exception e) {
                    Logger.Warn(Strings.GroundLink_AppUnintializationFailed, e);
                }
            }

            try {
                StopAllConnectionLogging();
            } catch (Exception e) {
                Logger.Warn(null, e);
            }

            // Cleared even when teardown threw, so a later initialization starts from nothing.
            RemoteApp = null;
            remoteAppContext = null;
            serviceSponsor?.Cancel();
        }
        /// <summary>
        /// Clears the Connected flag, stops the remoting client on the thread pool, waits delayMs
        /// and then runs Reinitialize with the local context, which starts the client again when it
        /// is not running and a connection is allowed. The delay continuation has no OnlyOnFaulted
        /// option, so it runs whether Stop succeeded or failed. Example: a ReconnectIntervalSeconds
        /// of 30 gives a 30,000 ms wait.
        /// </summary>
        public void StartReconnect(int delayMs) {
            SetStatus(GroundLinkStatusFlags.Connected, false);
            var opContext = new OperationContext {
                TransactionVault = LocalAppContext.PermanentVault
            };
            var closeRemoting = Task.Run(() => this.remotingClient.Stop());
            closeRemoting.ContinueWith((t) => Logger.Error($"Failed to stop remoting client.", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            closeRemoting.ContinueWith((t) => Task.Delay(delayMs)).Unwrap()
                .ContinueWith((t) => { Reinitialize(opContext, LocalAppContext); })
                .ContinueWith((t) => Logger.Error($"Failed to reinitialize application.", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Forwards to the interceptor, which is rebuilt with the current settings on each
        /// Initialize and Reinitialize.
        /// </summary>
        public string ExecuteExtensionMethodWithAccessCheck(IOperationContext operationContext, IExtensionMethodTarget target, string instance, string method, string input) {
            return extMethodInterceptor.ExecuteExtensionMethodWithAccessCheck(
                operationContext, target, instance, method, input);
        }

        /// <summary>
        /// Ignores no sender: an event from any other client is an error. Registration returns the
        /// system users stored in CallContext; if it fails, a reconnect is scheduled. The assembly
        /// download below runs in both cases.
        /// </summary>
        private void OnCloudAgentConnected(object sender, EventArgs args) {
            if (sender != this.remotingClient) {
                throw new InvalidOperationException("Unknown client.");
            }
            var cloudAgent = this.remotingClient.CloudAgent;

            try {
                CallContext.SystemUsers = cloudAgent.RegisterGroundApplication(GetInfo(), new GroundApplication(this));
                SetStatus(GroundLinkStatusFlags.Connected);
            } catch (Exception e) {
                Logger.Error(Strings.GroundLink_AppRegistrationFailed, e);
                this.StartReconnect(this.Settings.Channel.ReconnectIntervalSeconds * 1000);
            }
            var downloader = new AssemblyDownloader(this.LocalAppContext, this.Logger);
            downloader.ExtensibilityDownload(cloudAgent);
        }
        /// <summary>
        /// Guid and Name are filled the first time they are still empty. set=true ORs the flags in;
        /// set=false XORs them, which flips those bits, so Created|Connected with Connected gives
        /// Created. Any other null argument leaves its field as it is, while a non-null errors list
        /// replaces the whole list.
        /// </summary>
        private void SetStatus(GroundLinkStatusFlags flags = GroundLinkStatusFlags.None, bool set = true, List<string> errors = null, string licenseError = null, string remoteLicenseError = null) {
            if (connectorInfo.Guid == Guid.Empty) {
                connectorInfo.Guid = LocalAppContext.Guid;
                connectorInfo.Name = LocalAppContext.Name;
            }
            if (flags != GroundLinkStatusFlags.None) {
                if (set) {
                    connectorInfo.Flags |= flags;
                } else {
                    connectorInfo.Flags ^= flags;                
                }
            }
            if (errors != null) {
                connectorInfo.Errors = errors;
            }
            if (licenseError != null) {
                connectorInfo.LicenseError = licenseError;
            }
            if (remoteLicenseError != null) {
                connectorInfo.RemoteLicenseError = remoteLicenseError;
            }
        }
        /// <summary>
        /// Same teardown as Disconnect, but without scheduling a reconnect.
        /// </summary>
        private void OnCloudAgentDisonnected(object sender, EventArgs args) {
            UninitializeRemoteApp();
            this.remoteServerAccess = null;
            SetStatus(GroundLinkStatusFlags.Connected, false);
        }

        /// <summary>
        /// Removes every named value in the connector domains namespace except the one named by
        /// GroundAgentApplication.AppGuid; names that do not parse as a GUID are removed too.
        /// </summary>
        private void ClearServiceAdminRegistrations() {
            var namespaceName = MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains;
            var type = MFNamedValueType.MFNamedValueTypeNoInheritance;
            var namedValues = PermanentVault.NamedValueStorageOperations.GetNamedValues(type, namespaceName);
            var names = new StringsClass();
            foreach (string name in namedValues.Names) {
                // Leave the Ground Agent's domain definition.
                if (!System.Guid.TryParse(name, out var id) || id != GroundAgentApplication.AppGuid)
                    names.Add(-1, name);
            }
            // The remove call is made only when at least one name was collected.
            if (names.Count > 0) {
                PermanentVault.NamedValueStorageOperations.RemoveNamedValues(type, namespaceName, names);
            }
        }

        /// <summary>
        /// Steps run in order: trace file, context, Created status, log headers, settings, then the
        /// local application. A failure while creating it marks the status Incompatible but does
        /// not abort, so the managers, the event handlers and the status extension are still set
        /// up.
        /// </summary>
        public override void Initialize(IOperationContext operationContext, IApplicationContext applicationContext) {
            if (createFileTraceListener) {
                var logPath = Path.Combine(applicationContext.TempPath, "GroundLinkProxyTrace.log");
                var traceListener = new TextWriterTraceListener(logPath);
                Logger.SetTraceListener(traceListener);
            }
            LocalAppContext = applicationContext;
            var vault = LocalAppContext.PermanentVault;
            SetStatus(GroundLinkStatusFlags.Created);
            Logger.Headers.Add(Strings.GroundLink_LogHeader_GroundAgent);
            Logger.Headers.Add(GroundLinkLogger.VaultHeader(vault));
            Logger.Headers.Add(GroundLinkLogger.ApplicationHeader(applicationContext));
            
            LoadSettings(vault);
            // The snapshot lets a later Reinitialize detect changed cloud vault settings.
            cloudVaultSettings = Settings.CloudVault?.Clone();

            
            try {
                LocalApp = AppFactory.CreateAndInitializeApplication(operationContext, LocalAppContext, null);
                // Stale registrations are cleared before compatibility is checked, and only after
                // the local application was created.
                ClearServiceAdminRegistrations();
                ResolveSupported();
            } catch (Exception ex){
                this.Supported = false;
                Logger.Error($"{Strings.GroundLink_AppNotSupported}\n{Strings.GroundLink_AppFailedToInitializeOnProxy}", ex);
                SetStatus(GroundLinkStatusFlags.Incompatible, true, new List<string> { Strings.GroundLink_DashboardError_InitFailed });
            }

            this.stagedConfManager = new StagedConfigurationManager(LocalAppContext, connectorInfo);
            this.extMethodInterceptor = new ExtensionMethodInterceptor(LocalAppContext, this.stagedConfManager, this.Settings);

            // The handlers are attached before the client is started and are detached again in
            // Uninitialize.
            this.remotingClient.Connected += OnCloudAgentConnected;
            this.remotingClient.Disconnected += OnCloudAgentDisonnected;
            // The client starts only when the application is supported, enabled in settings and
            // the settings are valid.
            if (ConnectionAllowed()) {
                this.remotingClient.Start(Settings.Channel);
            }
        }

        /// <summary>
        /// After settings are reloaded and the managers rebuilt, the client is stopped when the new
        /// settings require it; otherwise a running client takes the safe subset of the channel
        /// settings in place.
        /// </summary>
        public override void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext) {
            LocalAppContext = applicationContext;
            var vault = LocalAppContext.PermanentVault;
            LoadSettings(vault);
            LocalApp?.Reinitialize(operationContext, applicationContext);

            this.stagedConfManager = new StagedConfigurationManager(LocalAppContext, connectorInfo);
            this.extMethodInterceptor = new ExtensionMethodInterceptor(LocalAppContext, this.stagedConfManager, this.Settings);

            if (ServerShouldStopOnReinitialization()) {
                UninitializeRemoteApp();
                this.remotingClient.CloudAgent?.Disconnect(GetInfo());
                this.remotingClient.Stop();
                this.connectorInfo.Connections.Clear();
                SetStatus(GroundLinkStatusFlags.Connected, false);
            } else if (this.remotingClient.IsRunning) {
                this.remotingClient.UpdateSafeSettings(Settings.Channel);
            }
            // The snapshot is refreshed only after ServerShouldStopOnReinitialization has compared
            // against the old one; doing it earlier would hide a change.
            cloudVaultSettings = Settings.CloudVault?.Clone();
            // Also restarts a client that was just stopped above, or one stopped by
            // StartReconnect, when a connection is allowed.
            if (!this.remotingClient.IsRunning && ConnectionAllowed()) {
                this.remotingClient.Start(Settings.Channel);
            }
        }

        /// <summary>
        /// A stopped client never needs stopping. A running one stops when the connection is no
        /// longer allowed, the channel settings differ, or the cloud vault settings changed: null
        /// to non-null counts as a change, null to null does not, otherwise
        /// SignificantPropertiesEqual decides.
        /// </summary>
        private bool ServerShouldStopOnReinitialization() {
            if (this.remotingClient.IsRunning) {
                if (!ConnectionAllowed()) {
                    return true;
                }
                if (!this.remotingClient.RunningWithSettings(Settings.Channel)) {
                    return true;
                }
                if (this.cloudVaultSettings == null) {
                    return (Settings.CloudVault != null);
                }
                return !this.cloudVaultSettings.SignificantPropertiesEqual(Settings.CloudVault);
            }
            return false;
        }

        /// <summary>
        /// Remote teardown and the cloud agent notice come before Stop, and the local application
        /// is uninitialized last.
        /// </summary>
        public override void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext) {
            UninitializeRemoteApp();
            this.remoteServerAccess = null;
            this.remotingClient.CloudAgent?.Disconnect(GetInfo());
            this.remotingClient.Stop();
            this.remotingClient.Connected -= OnCloudAgentConnected;
            this.remotingClient.Disconnected -= OnCloudAgentDisonnected;
            LocalApp?.Uninitialize(operationContext, applicationContext);
        }

        /// <summary>
        /// Unlike Uninitialize, the cloud agent is told through NotifyDisconnecting, whose errors
        /// are swallowed, and the event handlers stay attached.
        /// </summary>
        public override void PrepareToStop(IOperationContext operationContext, IApplicationContext applicationContext) {
            base.PrepareToStop(operationContext, applicationContext);

            UninitializeRemoteApp();
            this.remoteServerAccess = null;
            NotifyDisconnecting();
            this.remotingClient.Stop();
            LocalApp?.PrepareToStop(operationContext, applicationContext);
        }

        /// <summary>
        /// The license reaches the remote instance only when one exists and is
        /// ILicensedApplication; otherwise nothing happens.
        /// </summary>
        protected override void SetApplicationLicenseForRemoteApplicationInstances(string license) {
            (this.RemoteApp as ILicensedApplication)?.SetApplicationLicense(license);
        }

        /// <summary>
        /// The name is recorded only when StartLogging returns true, so StopAllConnectionLogging
        /// stops only tracing that began.
        /// </summary>
        public void StartLoggingConnection(string connectionId, RepositoryConnectorDeclaration declaration) {
            if (TraceHelper.StartLogging(connectionId, declaration.DisplayName, declaration.DebugOptions.LoggingOptions, LocalAppContext, this.errorReporterHandle.Target)) {
                this.tracedConnectionNamesById[connectionId] = declaration.DisplayName;
            }
        }

        public void StopAllConnectionLogging() {
            // Default logging options are used for stopping, not the options from each
            // connection's declaration.
            var loggingOptions = new DefaultLoggingOptions();
            foreach (var kvp in tracedConnectionNamesById) {
                var prefix = kvp.Key;
                var connectionName = kvp.Value;
                TraceHelper.StopLogging(prefix, connectionName, loggingOptions, this.errorReporterHandle.Target);
            }
            tracedConnectionNamesById.Clear();
        }

        /// <summary>
        /// Settings, validity and trace options are always refreshed together; null TraceOptions
        /// fall back to the defaults.
        /// </summary>
        private void LoadSettings(Vault vault) {
            Settings = settingsHelper.Load(vault);
            settingsValid = settingsHelper.IsValid(vault, Settings);
            Logger.SetTraceOptions(Settings.TraceOptions ?? new GroundLinkTraceOptions());
        }

        /// <summary>
        /// All three must hold: a compatible application, Enabled in settings, and settings that
        /// passed validation.
        /// </summary>
        private bool ConnectionAllowed() => (this.Supported && this.Settings.Enabled && this.settingsValid);

        private void NotifyDisconnecting() {
            try {
                // Sent through RemoteCallControl.Quick, and any exception is ignored so shutdown
                // continues.
                RemoteCallControl.Quick(() => {
                    this.remotingClient.CloudAgent?.Disconnect(GetInfo());
                });
            } catch (Exception) {
                // Pass - Nothing can be done
            }
        }

        /// <summary>
        /// Repository connector services always count. External object type services count when
        /// allowEotServices is true, or, when it is null, when the F1942_EOT flag is set. Example:
        /// InitializeRemoteServicesImpl's default of false drops them even with the flag on, while
        /// ResolveSupported passes nothing and follows the flag.
        /// </summary>
        private bool IsSupportedServiceType(IService service, bool? allowEotServices = default) {
            if (service is IRepositoryConnectorService) {
                return true;
            }
            if (service is IExternalObjectTypeService && (allowEotServices ?? CyviRel.Common.FlaggedFeatures.Server.F1942_EOT)) {
                return true;
            }
            return false;
        }
    }
}
