/*
 * Hosts ground applications that connect through a remoting server and exposes each of their
 * remote services in the vault as a local repository or object-type service wrapper. A ground
 * application registers through RegisterGroundApplication and is stored in remoteApps. A new
 * application only schedules a delayed structure-change notification. A known application has its
 * services re-registered at once under serviceRegistrationLock: connector-domain configuration
 * entries are snapshotted, moved into the wrappers and written back. Wrappers in remoteServices
 * are loaded from and saved to a cache and stay after their application disconnects, marked
 * unavailable. Initialize, Reinitialize, PrepareToStop and settings changes run under stateLock,
 * and a keep-alive timer tests the vault and pings each application while the server runs.
 */
using CyviRel.Extensibility;
using CyviRel.Extensibility.Applications;
using CyviRel.GroundLink;
using CyviRel.GroundLink;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFilesAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	public class CloudAgentApplication : ApplicationBase, ICloudAgentV1, ICloudAgentOperations
	{
		public static Guid AppGuid { get; private set; } = Guid.Parse("{225CC467-C7E3-4DD1-B06B-B62F84048C8B}");

		protected CloudAgentServiceFactory CloudAgentServiceFactory { get; set; }
		protected GroundLinkRepositoryServiceFactory RepositoryServiceFactory { get; set; }
		protected GroundLinkObjectTypeServiceFactory ObjectTypeServiceFactory { get; set; }
		protected GroundLinkRemotingServer RemotingServer { get; set; }

		public GroundLinkLogger Logger { get; protected set; }
		public GroundLinkCache Cache { get; protected set; }

		public CloudAgentService CloudAgentService { get; protected set; }

		/// <summary>
		/// The application context.
		/// </summary>
		public virtual IApplicationContext AppContext { get; protected set; } = null;

		public MFilesAPI.Vault PermanentVault => AppContext.PermanentVault;

		/// <summary>
		/// Keyed by the application info, so lookups depend on its equality; registering equal info
		/// again replaces the stored proxy.
		/// </summary>
		private readonly ConcurrentDictionary<RemoteApplicationInfo, GroundApplication> remoteApps =
			new ConcurrentDictionary<RemoteApplicationInfo, GroundApplication>();

		/// <summary>
		/// Known service wrappers keyed by each wrapper's own Guid, not its RemoteGuid. Entries
		/// survive disconnection and are only dropped through servicesToForget.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, IGroundLinkService> remoteServices =
			new ConcurrentDictionary<Guid, IGroundLinkService>();

		/// <summary>
		/// Drives the periodic KeepAlive callback; enabled and disabled as the remoting server
		/// starts and stops.
		/// </summary>
		private readonly Debouncer keepAliveControl;
		/// <summary>
		/// Used by ScheduleReinitialization to run the vault structure-change notification after a
		/// delay.
		/// </summary>
		private Debouncer reinitializationDebouncer = new Debouncer();

		/// <summary>
		/// Serializes service registration and the reroute-and-restore of configuration entries, so
		/// two registrations cannot interleave their snapshots.
		/// </summary>
		private readonly object serviceRegistrationLock = new object();
		/// <summary>
		/// Serializes lifecycle transitions (Initialize, Reinitialize, PrepareToStop) and
		/// settings-driven server restarts.
		/// </summary>
		private readonly object stateLock = new object();

		/// <summary>
		/// Captured once in Initialize and passed into every RemoteOperationContext built for a
		/// ground application.
		/// </summary>
		private MFilesAPI.LicenseStatus licenseStatus;
		/// <summary>
		/// Set by PrepareToStop; afterwards the service reinitialization methods return without
		/// contacting the server.
		/// </summary>
		private bool isStopping = false;
		/// <summary>
		/// Filled by ForgetService and drained at the start of ReinitializeRemoteApplications.
		/// Until then the services are hidden from status listings but remain in remoteServices.
		/// </summary>
		private readonly List<IGroundLinkService> servicesToForget = new List<IGroundLinkService>();

		/// <summary>
		/// Remote references held for each application's services and connections; released by
		/// UnregisterRemoteSponsor before they are replaced or when the application disconnects.
		/// </summary>
		private readonly ConcurrentDictionary<RemoteApplicationInfo, List<RemoteRef<object>>> sponsorsByApp =
			new ConcurrentDictionary<RemoteApplicationInfo, List<RemoteRef<object>>>();

		/// <summary>
		/// Replaced on every Initialize and Reinitialize after the previous one is cancelled; also
		/// cancelled by Uninitialize and the finalizer.
		/// </summary>
		private CancelableServerSideSponsor serverAccessSponsor;
		/// <summary>
		/// When false, Initialize attaches no trace file, which unit tests rely on.
		/// </summary>
		private readonly bool createFileTraceListener;

		/// <summary>
		/// Passes null for the remoting server and leaves every other parameter at its default, so
		/// each dependency is built fresh and a trace file is attached.
		/// </summary>
		public CloudAgentApplication()
			: this
			(
				null
			)
		{ }

		/// <summary>
		/// Each null dependency is replaced by a default instance, so tests can inject any subset.
		/// </summary>
		public CloudAgentApplication
		(
			GroundLinkRemotingServer remotingServer = null,
			CloudAgentServiceFactory cloudAgentServiceFactory = null,
			GroundLinkRepositoryServiceFactory repositoryServiceFactory = null,
			GroundLinkObjectTypeServiceFactory objectTypeServiceFactory = null,
			GroundLinkCache cache = null,
			GroundLinkLogger logger = null,
			Debouncer keepAliveControl = null,
			bool createFileTraceListener = true
		)
		{
			this.RemotingServer = remotingServer ?? new GroundLinkRemotingServer(null, null);
			this.CloudAgentServiceFactory = cloudAgentServiceFactory	?? new CloudAgentServiceFactory();
			this.RepositoryServiceFactory	= repositoryServiceFactory	?? new GroundLinkRepositoryServiceFactory();
			this.ObjectTypeServiceFactory	= objectTypeServiceFactory	?? new GroundLinkObjectTypeServiceFactory();
			// Must follow the factory assignment. Cache and Logger are assigned after it, so both
			// are still null while Create receives this instance.
			this.CloudAgentService = this.CloudAgentServiceFactory.Create(this);
			this.Cache = cache	?? new GroundLinkCache();
			this.Logger = logger ?? new GroundLinkLogger();
			this.keepAliveControl = keepAliveControl ?? new Debouncer();
			this.createFileTraceListener = createFileTraceListener;
		}

		/// <summary>
		/// The null check covers instances that were never initialized; otherwise the current
		/// sponsor is cancelled even if Uninitialize never ran.
		/// </summary>
		~CloudAgentApplication()
		{
			this.serverAccessSponsor?.Cancel();
		}

		/// <summary>
		/// A null lease makes this remoted object live without lease expiry for as long as the
		/// application domain holds it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region ICloudAgentV1-of-GroundLink
		public virtual CloudAgentPingResponse Ping(GroundClientPingInfo pingInfo = null)
		{
			// RemoteApplicationFound keeps the response's initial value unless a non-empty
			// RemotingId is supplied; then it reports whether any registered application has that
			// id.
			var response = new CloudAgentPingResponse();
			if (pingInfo != null && !string.IsNullOrEmpty(pingInfo.RemotingId))
			{
				response.RemoteApplicationFound = remoteApps.Keys.Any(a => a.RemotingId == pingInfo.RemotingId);
			}
			return response;
		}

		public virtual string VersionRequest()
		{
			// Goes through PermanentVault, so it needs AppContext, which Initialize sets.
			return PermanentVault.GetServerVersionOfVault().Display;
		}

		public virtual BinaryResponse FileDownload(FileDownloadInfo downloadInfo)
		{
			// Resolves the file, preferring the shared Common folder two levels above this
			// assembly for the client agent and falling back to this assembly's folder. A missing
			// file yields empty content with Created "0".
			var fileName = CyviRel.ExternalConnectorHost.GroundLink.GroundAgent.AssemblyDownloader.GetRealFileName(downloadInfo);

			var localAssemblyLocation = Assembly.GetExecutingAssembly().Location;
			string sdkCommonPath = null;
			if(downloadInfo == FileDownloadInfo.ClientAgent)
			{
				// The client agent should be available in the sdk common directory.
				sdkCommonPath = Path.GetFullPath(
					Path.GetDirectoryName(localAssemblyLocation) + @"\..\..\Common");
			}
			// For every download other than the client agent this stays null. File.Exists(null)
			// returns false without throwing, so those requests go straight to the local folder.
			var sdkAssemblyFilePath = sdkCommonPath != null ? Path.Combine(sdkCommonPath, fileName) : null;
			if(File.Exists(sdkAssemblyFilePath))
			{
				fileName = sdkAssemblyFilePath;
			}
			else
			{
				var localAssemblyFilePath = Path.Combine(Path.GetDirectoryName(localAssemblyLocation), fileName);
				if (File.Exists(localAssemblyFilePath))
				{
					// Fallback to the local assembly directory.
					fileName = localAssemblyFilePath;
				}
				else
				{
					return new BinaryResponse()
					{
						Content = new byte[0],
						Created = "0"
					};
				}
			}

			// Created is the file's creation time as a UTC file time (100-nanosecond ticks since
			// 1601) written in decimal.
			return new BinaryResponse()
			{
				Created = (new FileInfo(fileName)).CreationTime.ToFileTimeUtc().ToString(),
				Content = File.ReadAllBytes(fileName)
			};
		}

		public virtual CyviRel.Common.Types.CallInformation[] RegisterGroundApplication
		(
			RemoteApplicationInfo info,
			GroundApplication groundApplication
		)
		{
			try
			{
				// The indexer adds or overwrites, so a reconnecting application with equal info
				// replaces its old proxy. Only a failure here is logged and rethrown.
				this.remoteApps[info] = groundApplication;
			}
			catch (Exception ex)
			{
				this.Logger.Warn(Strings.GroundLink_RemoteAppRegistrationFailed + $"\n{info}", ex);
				throw;
			}

			// True when no known service belongs to this application. Its services are not
			// registered in this call; only the delayed structure-change notification is
			// scheduled. Otherwise the services are re-registered synchronously below.
			var shouldReinitialize = !remoteServices.Values.Any(s => s.AppInfo.Equals(info));
			if(shouldReinitialize)
			{
				Logger.Info(Strings.GroundLink_NewRemoteAppRegistered + $"\n{info}");
				ScheduleReinitialization();
			}
			else
			{
				// Fetch config so that it can be restored in case we create a cache entry
				// with getting a new instance ID.
				Logger.Info(Strings.GroundLink_RemoteAppReregistered + $"\n{info}");
				SafeLock.Lock
				(
					serviceRegistrationLock,
					25000,
					() =>
					{
						// Snapshot taken before ReinitializeRemoteApplication, because rerouting
						// deletes each service's default entry from the store and
						// RestoreConflictedConfigurationEntries needs the old values to write them
						// back.
						var preExistingEntries = GetCurrentServiceConfigurationEntries();
						var registeredServices =
							ReinitializeRemoteApplication(info, groundApplication);

						foreach (var service in registeredServices)
						{
							ReinitializeService(service);
						}
						RestoreConflictedConfigurationEntries(
							preExistingEntries, registeredServices);
					}
				);
			}

			return CallContext.SystemUsers;
		}

		/// <summary>
		/// Only logs; no application or service state is removed here. OnDisconnected does that
		/// cleanup when the remoting connection closes.
		/// </summary>
		public virtual void Disconnect(RemoteApplicationInfo info)
		{
			this.Logger.Debug(Strings.GroundLink_RemoteAppDisconnecting + $"\n{info}");
		}

		#endregion

		#region ICloudAgentOperations

		private void ReinitializeRemoteApplications()
		{
			// Forgotten services are dropped first, so they are neither restored nor saved back
			// into the cache below. The list is drained outside serviceRegistrationLock.
			foreach (var serviceToForget in servicesToForget)
			{
				remoteServices.TryRemove(serviceToForget.Guid, out IGroundLinkService _);
			}
			servicesToForget.Clear();

			SafeLock.Lock
			(
				serviceRegistrationLock,
				25000,
				() =>
				{
					var preExistingEntries = GetCurrentServiceConfigurationEntries();
					// Re-registers every stored application. Unlike the re-registration path in
					// RegisterGroundApplication, ReinitializeService is not called on the results.
					foreach (var appInfo in remoteApps.Keys)
					{
						ReinitializeRemoteApplication(appInfo, remoteApps[appInfo]);
					}
					// Restores entries for every known service, including services of applications
					// that were not re-registered in this pass.
					RestoreConflictedConfigurationEntries(
						preExistingEntries, remoteServices.Values);
				}
			);

			// Storing to cache can be time consuming, so it should be done in the background.
			Task.Run
			(
				() =>
				{
					try
					{
						// The array is taken when the task runs, so it reflects any later
						// registrations; a failure is only logged.
						this.Cache.SaveServices(this.PermanentVault, GetKnownServices().ToArray());
					}
					catch (Exception ex)
					{
						Logger.Error(Strings.GroundLink_CachingServicesFailed, ex);
					}
				}
			);
		}

		private List<IGroundLinkService> ReinitializeRemoteApplication
		(
			RemoteApplicationInfo info,
			GroundApplication app
		)
		{
			// Built per application: the permanent vault's session, that application's connection
			// settings and the license status captured in Initialize.
			var context = new RemoteOperationContext
			(
				this.PermanentVault.LoginSessionID,
				info.ConnectionSettings,
				this.licenseStatus
			);

			// This local shadows the remoteServices field; within this method the name means the
			// freshly returned proxies, not the known wrappers.
			var remoteServices =
				new Dictionary<RemoteServiceInfo, CyviRel.Extensibility.Applications.IService>();

			// Dictionary.Add throws on a duplicate key, so two equal RemoteServiceInfo keys from
			// the application abort the whole registration.
			app.InitializeRemoteServices
				(context, AppContext.ServerAccess)
			   .ToList()
			   .ForEach(item => remoteServices.Add(item.Key, item.Value));

			List<IGroundLinkService> registeredServices = new List<IGroundLinkService>();
			foreach (var remoteService in remoteServices)
			{
				// Registration must come before rerouting and sponsoring, since both operate on
				// the wrappers it returns.
				var registeredService = RegisterService(app, info.ConnectionSettings, remoteService.Key, remoteService.Value);
				registeredServices.Add(registeredService);
			}

			RerouteServiceConfigurationEntries(info.ApplicationGuid, registeredServices);

			// Throws InvalidOperationException when the application has no active connection,
			// after its services have already been registered and rerouted.
			SponsorServicesAndConnectionsRemotely(info, registeredServices);

			return registeredServices;
		}

		/// <returns>The registered service.</returns>
		private IGroundLinkService RegisterService
		(
			GroundApplication remoteApp,
			CyviRelConnectionSettings connectionSettings,
			RemoteServiceInfo serviceInfo,
			CyviRel.Extensibility.Applications.IService remoteService
		)
		{
			var service = remoteServices.Values.FirstOrDefault(s => s.ServiceInfo.Equals(serviceInfo));
			if (service != null)
			{
				// A reused wrapper must keep its kind: a repository wrapper needs a repository
				// connector proxy and an object-type wrapper needs an object-type proxy, otherwise
				// registration throws.
				var serviceIsRepositoryButNonRepositoryServiceIsProvided =
					service is GroundLinkRepositoryService
					&& !(remoteService is Extensibility.ExternalRepositories.IRepositoryConnectorService);
				var serviceIsObjectTypeButNonObjectTypeServiceIsProvided =
					service is GroundLinkObjectTypeService
					&& !(remoteService is Extensibility.ExternalObjectTypes.IExternalObjectTypeService);

				if (serviceIsRepositoryButNonRepositoryServiceIsProvided ||
					serviceIsObjectTypeButNonObjectTypeServiceIsProvided)
				{
					// This is a serious error !!
					throw new Exception(ErrorStrings.CloudAgent_ServiceTypeMismatch);
				}

				// serviceInfo is mutated in place. RemoteGuid is set before
				// MarkConnectionDuplicates because that method skips services sharing this
				// RemoteGuid; unset, the reused wrapper would flag its own connections as
				// duplicates.
				serviceInfo.RemoteGuid = service.ServiceInfo.RemoteGuid;
				this.MarkConnectionDuplicates(serviceInfo);
			}
			else
			{
				serviceInfo.RemoteGuid = Guid.NewGuid();
				this.MarkConnectionDuplicates(serviceInfo);

				switch (serviceInfo.ServiceType)
				{
					// Unknown is handled as a repository provider; any other unlisted type throws
					// NotImplementedException before anything is stored.
					case ServiceType.Unknown:
					case ServiceType.RepositoryProvider:
						service = this.RepositoryServiceFactory.Create(serviceInfo);
						break;
					case ServiceType.ExternalObjectTypePlugin:
						service = this.ObjectTypeServiceFactory.Create(serviceInfo);
						break;
					default:
						throw new NotImplementedException();
				}

				this.remoteServices[service.Guid] = service;
			}

			if(service is GroundLinkRepositoryService)
			{
				(service as GroundLinkRepositoryService).SetRemoteServiceAvailable(connectionSettings, serviceInfo, remoteService, remoteApp);
			}
			else if (service is GroundLinkObjectTypeService)
			{
				(service as GroundLinkObjectTypeService).SetRemoteServiceAvailable(connectionSettings, serviceInfo, remoteService, remoteApp);
			}

			return service;
		}

		/// <summary>
		/// Reinitializes the given service. 
		/// This provides a way to force the CloudAgent to re-sync connections with the Server.
		/// </summary>
		private void ReinitializeService(IGroundLinkService service)
		{
			// If the cloud agent is shutting down we don't need to notify the server.
			if (this.isStopping)
			{
				// This would cause exceptions.
				return;
			}

			if (service is GroundLinkRepositoryService)
			{
				ReinitializeRepositoryService(service as GroundLinkRepositoryService);
			}
			else if(service is GroundLinkObjectTypeService)
			{
				ReinitializeObjectTypeService(service as GroundLinkObjectTypeService);
			}
			else
			{
				throw new NotSupportedException(ErrorStrings.CloudAgent_ServiceTypeNotSupported);
			}
		}

		private void ReinitializeRepositoryService(GroundLinkRepositoryService service)
		{
			// If the cloud agent is shutting down we don't need to notify the server.
			if (this.isStopping)
			{
				// This would cause exceptions.
				return;
			}

			// The permanent vault serves as the transaction vault, so the invalidation runs
			// outside any caller transaction.
			var operationContext = new CyviRel.ExternalConnectorHost.ApplicationHosting.OperationContext()
			{
				TransactionVault = this.PermanentVault
			};

			// Each connection the service reports is invalidated on the server, forcing it to
			// re-read that connection.
			var connectionIds = service.GetRepositoryConnectionIds(operationContext, false);
			foreach (var connectionId in connectionIds)
			{
				this.AppContext.ServerAccess.RepositoryConnectors.InvalidateRepositoryConnection
				(
					operationContext,
					service, 
					connectionId,
					true
				);
			}
		}

		/// <summary>
		/// Flags this service's connections whose id is already the primary (non-duplicate)
		/// connection of another service, re-serializing the flagged JSON. Example: service A owns
		/// non-duplicate "x"; a new service B with "x" and "y" gets "x" flagged and "y" left as is.
		/// Flags are only added, never cleared.
		/// </summary>
		private void MarkConnectionDuplicates(RemoteServiceInfo service)
		{
			var knownDomains = new List<string>();
			// Services with the same RemoteGuid are excluded, so a re-registered service never
			// conflicts with its own earlier connections.
			foreach (var knownService in this.remoteServices.Where(s => service.RemoteGuid != s.Value.ServiceInfo.RemoteGuid))
			{
				knownDomains.AddRange
				(
					knownService.Value.ServiceInfo.GetConnections()
								.Where(c => !c.Item1.Duplicate)
								.Select(c => c.Item1.Id)
				);
			}

			for (var i = 0; i < service.Connections.Count; i++)
			{
				var info = service.Connections[i];
				var remoteInfo = JsonConvert.DeserializeObject<RemoteConnectionInfo>(info.Item1);
				if (knownDomains.Contains(remoteInfo.Id))
				{
					remoteInfo.Duplicate = true;
					// The tuple is replaced rather than edited because Item1 is a serialized
					// string; the connection object in Item2 is kept.
					service.Connections[i] = new Tuple<string, Extensibility.ExternalRepositories.IRepositoryConnection>
					(
						JsonConvert.SerializeObject(remoteInfo),
						info.Item2
					);
				}
			}
		}

		private void ReinitializeObjectTypeService(GroundLinkObjectTypeService service)
		{
			// Currently nothing to do here.
		}

		/// <summary>
		/// Creates wrappers for every cached service info without any application connected. Types
		/// other than repository, unknown or object type are skipped, and a cached Guid overwrites
		/// an existing entry.
		/// </summary>
		private void LoadServicesFromCache()
		{
			var remoteServiceInfos = this.Cache.LoadServices(this.PermanentVault);
			foreach (var serviceInfo in remoteServiceInfos)
			{
				IGroundLinkService service = null;
				switch (serviceInfo.ServiceType)
				{
					case ServiceType.Unknown:
					case ServiceType.RepositoryProvider:
						service = this.RepositoryServiceFactory.Create(serviceInfo);
						break;
					case ServiceType.ExternalObjectTypePlugin:
						service = this.ObjectTypeServiceFactory.Create(serviceInfo);
						break;
					default:
						continue;
				}

				this.remoteServices[service.Guid] = service;
			}
		}

		/// <summary>
		/// Reads every admin configuration named value in the connector-domains namespace; this is
		/// the store that the reroute and restore methods modify.
		/// </summary>
		private NamedValues GetCurrentServiceConfigurationEntries()
		{
			var type = MFNamedValueType.MFAdminConfiguration;
			var ns = MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains;

			return this.PermanentVault.NamedValueStorageOperations.GetNamedValues(type, ns);
		}

		/// <summary>
		/// For each service whose default-key entry existed in the snapshot, writes the snapshot
		/// value back. Example: snapshot holds keys K1 and K2, services use K1 and K3, so only K1
		/// is written. Nothing is written when no key matched.
		/// </summary>
		private void RestoreConflictedConfigurationEntries
		(
			NamedValues preExistingEntries,
			IEnumerable<IGroundLinkService> remoteServices
		)
		{
			var restoredEntries = new NamedValues();
			var restoredEntryKeys = new List<string>();

			foreach (var service in remoteServices)
			{
				var keyForDefault = service.GetDefaultDomainDefinitionKey();
				if (preExistingEntries.Contains(keyForDefault))
				{
					restoredEntries.set_Value
					(
						keyForDefault,
						preExistingEntries[keyForDefault]
					);
					restoredEntryKeys.Add(keyForDefault);
				}
			}

			var type = MFNamedValueType.MFAdminConfiguration;
			var ns = MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains;

			if (restoredEntries.Names.Count > 0)
			{
				this.PermanentVault.NamedValueStorageOperations.SetNamedValues
				(
					type,
					ns,
					restoredEntries
				);

				Logger.Debug
				(
					$"Restored the following local application configuration entries.\n"
					+ $"Type: {type}\n"
					+ $"Namespace: {ns}\n"
					+ $"Keys: {string.Join("\n - ", restoredEntryKeys)}"
				);
			}
		}

		/// <summary>
		/// A service already carrying a domain definition uses it and leaves the store alone.
		/// Otherwise a stored default-key entry is loaded into the service and queued for removal,
		/// and all queued keys are removed in one call.
		/// </summary>
		private void RerouteServiceConfigurationEntries
		(
			Guid applicationGuid,
			IEnumerable<IGroundLinkService> services
		)
		{
			var removedEntries = new MFilesAPI.Strings();

			var type = MFNamedValueType.MFAdminConfiguration;
			var ns = MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains;

			var entries = this.PermanentVault.NamedValueStorageOperations.GetNamedValues
			(
				type,
				ns
			);

			foreach (var service in services)
			{
				if(service.ServiceInfo.DomainDefinition != null)
				{
					service.SetDomainDefinition(service.ServiceInfo.DomainDefinition);
					
					Logger.Debug
					(
						$"Remote service configuration not registered locally. No removal required.\n"
						+ $"{service.AppInfo}\n"
						+ $"Service Name: {service.ServiceInfo.Name}\n"
						+ $"Service Guid: {service.ServiceInfo.Guid}\n"
						+ $"Service Remote Guid: {service.ServiceInfo.RemoteGuid}\n"
					);

					continue;
				}

				var keyForDefault = service.GetDefaultDomainDefinitionKey();
				if (entries.Contains(keyForDefault))
				{
					// Index -1 appends the key to the collection.
					removedEntries.Add(-1, keyForDefault);

					var persistedConfiguration = entries[keyForDefault] as string;
					service.SetDomainDefinition(persistedConfiguration);

					Logger.Debug
					(
						$"Remote service configuration registration to be removed.\n"
						+ $"{service.AppInfo}\n"
						+ $"Service Name: {service.ServiceInfo.Name}\n"
						+ $"Service Guid: {service.ServiceInfo.Guid}\n"
						+ $"Service Remote Guid: {service.ServiceInfo.RemoteGuid}\n"
						+ $"Service Registration Key: {keyForDefault}"
					);
				}
			}

			if (removedEntries.Count > 0)
			{
				this.PermanentVault.NamedValueStorageOperations.RemoveNamedValues
				(
					type,
					ns,
					removedEntries
				);
			}
		}

		/// <summary>
		/// Calls Disconnect on every application in parallel, each bounded by
		/// RemoteCallControl.Quick, and blocks until all finish. WaitAll rethrows failures as an
		/// AggregateException.
		/// </summary>
		private void NotifyApplicationsServerStopping()
		{
			var allTasks = new List<Task>();
			using (var remoteApps = this.remoteApps.Values.GetEnumerator())
			{
				while(remoteApps.MoveNext())
				{
					// Only used inside the foreach -> this scope.
					var app = remoteApps.Current;
					allTasks.Add(Task.Run
					(
						() =>
						{
							RemoteCallControl.Quick
							(
								() =>
								{
									app.Disconnect();
								}
							);
						}
					));
				}
			}
			
			Task.WaitAll(allTasks.ToArray());
		}

		/// <summary>
		/// With no arguments (or null) it acts on every registered application and every known
		/// service; otherwise only on those whose AppInfo is listed. Sponsor release errors are
		/// logged so the services are still marked unavailable.
		/// </summary>
		public virtual void DisconnectServices(params RemoteApplicationInfo[] appInfos)
		{
			try
			{
				// Arrays implement ICollection<T>, so the cast always succeeds for a non-empty
				// params array.
				var apps = appInfos is null || appInfos.Length == 0
					? remoteApps.Keys
					: (ICollection<RemoteApplicationInfo>)appInfos;

				foreach (var appInfo in apps)
				{
					UnregisterRemoteSponsor(appInfo);
				}
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to unregister remote sponsors.", ex);
			}

			/*
			 * We might need to disconnect all services.
			 * Already errored services should be usable in queries.
			 */
			using (var servicesEnumerator = remoteServices.Values.GetEnumerator())
			{
				while (servicesEnumerator.MoveNext())
				{
					var service = servicesEnumerator.Current;

					if
					(
						appInfos is null
						|| appInfos.Length == 0
						|| appInfos.Contains(service.AppInfo)
					)
					{
						service.SetRemoteServiceUnavailable();
						// Runs in the background and is not awaited; during PrepareToStop
						// isStopping is already true, so the task returns at once. Only failures
						// are logged.
						Task.Run(() => ReinitializeService(service)).ContinueWith
						(
							t =>
							{
								if (t.IsFaulted)
								{
									Logger.Error(
										string.Format(
											Strings.GroundLink_ReinitServiceFailed,
											service.ServiceInfo.RemoteGuid,
											t.Exception
										)
									);
								}
							}
						);
					}
				}
			}
		}

		/// <summary>
		/// Matches the closed connection to an application by remoting id, marks its services
		/// unavailable, then removes it from remoteApps. Any exception is logged rather than passed
		/// back to the remoting server's event.
		/// </summary>
		private void OnDisconnected(object sender, GrpcConnectionEventArgs eventArgs)
		{
			try
			{
				var disconnectedApp = remoteApps.Keys.FirstOrDefault(a => a.RemotingId == eventArgs.Connection.Id);
				if (disconnectedApp != null)
				{
					this.DisconnectServices(disconnectedApp);
					remoteApps.TryRemove(disconnectedApp, out GroundApplication _);
					Logger.Info(Strings.GroundLink_RemoteAppDisconnected + $"\n{disconnectedApp}");
				}
				else
				{
					Logger.Debug(string.Format(Strings.GroundLink_UnknownAppDisconnected, eventArgs.Connection.Id));
				}
			}
			catch (Exception ex)
			{
				Logger.Error(null, ex);
			}
		}

		#endregion

		#region Keep-alive
		private void ScheduleNextKeepAlive()
		{
			// Seconds converted to milliseconds, e.g. 30 gives 30000.
			var intervalMs = CloudAgentService.KeepAliveIntervalSeconds * 1000;
			this.keepAliveControl.Schedule(KeepAlive, intervalMs);
		}

		private void ResetKeepAliveTimer()
		{
			// Keep-alive only runs while the remoting server runs; otherwise it is disabled.
			if (this.RemotingServer.IsRunning)
			{
				this.keepAliveControl.Enable();
				this.ScheduleNextKeepAlive();
			}
			else
			{
				this.keepAliveControl.Disable();
			}
		}

		private void DisableKeepAliveTimer()
		{
			this.keepAliveControl.Disable();
		}

		/// <summary>
		/// A failed vault connection test ends the process with exit code 0. Otherwise each
		/// application is pinged on the thread pool and the next round is scheduled without waiting
		/// for the pings.
		/// </summary>
		private void KeepAlive()
		{
			try
			{
				PermanentVault.TestConnectionToVault();
			}
			catch (Exception ex)
			{
				Logger.Error(Strings.GroundLink_MFServerDown, ex);

				Environment.Exit(0);
			}

			// The concurrent dictionary's enumerator tolerates adds and removes during the loop,
			// so applications registered mid-loop may or may not be pinged.
			using (var apps = remoteApps.GetEnumerator())
			{
				while (apps.MoveNext())
				{
					var infoService = apps.Current;
					Task.Run(() => PingApp(infoService.Key, infoService.Value));
				}
			}

			ScheduleNextKeepAlive();
		}

		/// <summary>
		/// Only timeouts are handled. A timed-out application whose connection is already gone is
		/// ignored; one silent for longer than a keep-alive interval has its connection closed.
		/// Example: interval 30 s, last message 45 s ago closes it; 10 s ago only logs.
		/// </summary>
		private void PingApp(RemoteApplicationInfo appInfo, GroundApplication app)
		{
			try
			{
				RemoteCallControl.Quick(() => app.Ping());
			}
			catch (TimeoutException ex)
			{
				/*
				 * Because the client may have had serious backlog, we ignore pinging timeouts if the
				 * connection is still open and showing other signs of life.
				 */
				var connection = RemotingServer.GetActiveConnection(appInfo.RemotingId);
				if (connection == null)
				{
					return;
				}

				var lastMessageLongAgo =
					(DateTime.Now - connection.LastMessageReceived).TotalSeconds
					> CloudAgentService.KeepAliveIntervalSeconds;
				if (lastMessageLongAgo)
				{
					connection.Close(ex);
				}
				else
				{
					Logger.Debug(Strings.GroundLink_PingTimedOutStillHealthy, ex);
				}
			}
		}

		/// <summary>
		/// Removes registered applications whose remoting id has no active connection. The ToArray
		/// snapshot avoids removing while the filter still enumerates. Their services stay known.
		/// </summary>
		private void PurgeDeadApplications()
		{
			var removedApps =
				remoteApps.Keys
						  .Where(a => !RemotingServer.ConnectionActive(a.RemotingId))
						  .ToArray();

			foreach (var appInfo in removedApps)
			{
				remoteApps.TryRemove(appInfo, out GroundApplication _);
				Logger.Warn(Strings.GroundLink_ZombieAppPurged + $"\n{appInfo}");
			}
		}

		private void ScheduleReinitialization(int? delaySeconds = null)
		{
			// Null uses the configured delay; ForgetService and ZombifyService pass 0. AppContext
			// is read when the callback runs, not when it is scheduled.
			var actualDelaySeconds = delaySeconds ?? CloudAgentService.ReinitializationDelaySeconds;
			this.reinitializationDebouncer.Schedule
			(
				() =>
				{
					AppContext.ServerAccess.RepositoryConnectors.NotifyVaultStructureChange();
				},
				actualDelaySeconds * 1000
			);
		}

		#endregion

		/// <summary>
		/// Under stateLock: pauses keep-alive and refreshes logging. The server stops (after
		/// disconnecting services and notifying applications) if it may no longer run or runs with
		/// different settings, and is updated in place if settings match. It starts if allowed and
		/// stopped, which restarts it after a settings change. Keep-alive is then reset.
		/// </summary>
		private void OnSettingsChanged()
		{
			SafeLock.Lock
			(
				stateLock,
				25000,
				() =>
				{
					this.DisableKeepAliveTimer();
					this.Logger.LogDebugMessages = CloudAgentService.Debug;
					this.Logger.SetTraceOptions(CloudAgentService.TraceOptions);

					var safeSettings = CloudAgentService.GetSettings();
					var serverCanRun = CloudAgentService.CanRun;
					if (this.RemotingServer.IsRunning
						&& !(serverCanRun && this.RemotingServer.RunningWithSettings(safeSettings))
					)
					{
						this.DisconnectServices();
						this.NotifyApplicationsServerStopping();
						this.RemotingServer.Stop();
					}
					else if (this.RemotingServer.IsRunning)
					{
						this.RemotingServer.UpdateSafeSettings(safeSettings);
					}

					if (serverCanRun && !this.RemotingServer.IsRunning) 
					{
						this.RemotingServer.Start(safeSettings);
					}

					this.ResetKeepAliveTimer();
				}
			);
		}

		#region IApplication-of-ExternalConnectorHost

		/// <inheritdoc />
		public override void Initialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
			// Order matters: AppContext first because PermanentVault reads it; cached services
			// load before the remoting server starts, so registering applications find existing
			// wrappers and keep their RemoteGuids. The server starts only when CanRun, and
			// keep-alive follows its state.
			SafeLock.Lock
			(
				stateLock,
				0,
				() =>
				{
					AppContext = applicationContext;
					licenseStatus = operationContext.TransactionVault.GetServerLicenseStatus();

					this.serverAccessSponsor?.Cancel();
					this.serverAccessSponsor = new CancelableServerSideSponsor();
					this.serverAccessSponsor.Register(AppContext.ServerAccess);

					Logger.Headers.Add(Strings.GroundLink_LogHeader_CloudAgent);
					Logger.Headers.Add(GroundLinkLogger.VaultHeader(this.PermanentVault));

					LoadServicesFromCache();

					this.CloudAgentService.Initialize(this.PermanentVault, this.Logger);
					this.CloudAgentService.SettingsChanged += (s, e) =>
					{
						this.OnSettingsChanged();
					};

					// This is never null during runtime. Included for unit testing.
					TextWriterTraceListener fileTrace = null;
					if (this.createFileTraceListener)
					{
						// The trace file goes into the application's temp path.
						fileTrace = new TextWriterTraceListener(
							Path.Combine(applicationContext.TempPath, "GroundLinkTrace.log")
						);
						this.Logger.SetTraceListener(fileTrace);
					}

					Logger.LogDebugMessages = CloudAgentService.Debug;
					// Missing trace options fall back to a default instance.
					Logger.SetTraceOptions(CloudAgentService.TraceOptions ?? new GroundLinkTraceOptions());

					// The direct cast throws InvalidCastException if ServerAccess does not
					// implement the remoting provider interface.
					var serviceProviderAccess = (IMFServerRemotingServiceProvider)applicationContext.ServerAccess;
					this.RemotingServer.Initialize(this, serviceProviderAccess.GetRemotingService(), this.Logger);
					this.RemotingServer.Disconnected += OnDisconnected;

					if (CloudAgentService.CanRun)
					{
						RemotingServer.Start(CloudAgentService.GetSettings());
					}

					this.ResetKeepAliveTimer();
				}
			);
		}

		/// <inheritdoc />
		public override void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
			// Refreshes context, sponsor and settings, marks every known service unavailable,
			// drops applications without an active connection and re-registers the rest, which
			// marks their services available again. The cache is not reloaded and the remoting
			// server is not restarted here.
			SafeLock.Lock
			(
				stateLock,
				0,
				() =>
				{
					this.DisableKeepAliveTimer();
					AppContext = applicationContext;

					this.serverAccessSponsor?.Cancel();
					this.serverAccessSponsor = new CancelableServerSideSponsor();
					this.serverAccessSponsor.Register(AppContext.ServerAccess);

					this.CloudAgentService.Reinitialize(this.PermanentVault);
					Logger.LogDebugMessages = CloudAgentService.Debug;
					Logger.SetTraceOptions(this.CloudAgentService.TraceOptions ?? new GroundLinkTraceOptions());

					foreach (var service in remoteServices.Values)
					{
						service.SetRemoteServiceUnavailable();
					}

					PurgeDeadApplications();
					ReinitializeRemoteApplications();

					ResetKeepAliveTimer();
				}
			);
		}

		/// <inheritdoc />
		public override void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext)
		{
			// Runs without stateLock.
			CloudAgentService.Uninitialize();

			this.serverAccessSponsor?.Cancel();
		}

		/// <inheritdoc />
		public override void PrepareToStop(IOperationContext operationContext, IApplicationContext applicationContext)
		{
			SafeLock.Lock
			(
				stateLock,
				0,
				() =>
				{
					// Set first so the background ReinitializeService calls started by
					// DisconnectServices return immediately instead of contacting the server.
					isStopping = true;
					DisableKeepAliveTimer();
					DisconnectServices();
					NotifyApplicationsServerStopping();
					RemotingServer?.Stop();
				}
			);
		}

		/// <inheritdoc />
		public override IEnumerable<IService> Services =>
			(new IService[] { CloudAgentService })
			.Concat(GetKnownServices());

		#endregion

		/// <summary>
		/// Callers get cloned info keys, while the values are the same application proxies held
		/// here.
		/// </summary>
		public virtual Dictionary<RemoteApplicationInfo, GroundApplication> GetRemoteApps()
		{
			var clonedApps = new Dictionary<RemoteApplicationInfo, GroundApplication>();
			foreach (var app in remoteApps)
			{
				clonedApps.Add(app.Key.Clone(), app.Value);
			}

			return clonedApps;
		}

		public virtual IEnumerable<IGroundLinkService> GetKnownServices()
		{
			// A snapshot array, so callers can enumerate while registrations change the
			// dictionary.
			return remoteServices.Values.ToArray();
		}

		public virtual bool IsRunning()
		{
			return RemotingServer.IsRunning;
		}

		/// <summary>
		/// Looks the service up by RemoteGuid; an unknown GUID yields false.
		/// </summary>
		public bool CanServiceBeForgotten(Guid remoteServiceGuid)
		{
			var service = GetKnownServices().FirstOrDefault(s => s.ServiceInfo.RemoteGuid == remoteServiceGuid);
			return CanServiceBeForgotten(service);
		}

		private bool CanServiceBeForgotten(IGroundLinkService service)
		{
			// Only a known service that is currently disconnected can be forgotten.
			return service != null && !service.IsConnected;
		}

		/// <summary>
		/// Looks up by the dictionary key (the wrapper's Guid). Unknown GUIDs return silently and
		/// connected services throw. Otherwise the service is removed from the cache now, and from
		/// memory at the next ReinitializeRemoteApplications.
		/// </summary>
		public void ForgetService(Guid remoteServiceGuid)
		{
			remoteServices.TryGetValue(remoteServiceGuid, out IGroundLinkService service);
			if (service == null)
			{
				return;
			}

			if (CanServiceBeForgotten(service))
			{
				Cache.ForgetServices(this.PermanentVault, service);
				servicesToForget.Add(service);

				// This doesn't actually forget the service but will get rid of it from memory if it's not connected.
				ScheduleReinitialization(0);
			}
			else
			{
				throw new Exception(ErrorStrings.GroundLink_CannotForgetConnectedApp);
			}
		}

		/// <summary>
		/// Lazy iterator: with a vault GUID only that vault's services are returned, and services
		/// pending removal are skipped.
		/// </summary>
		public IEnumerable<RemoteServiceStatusInfo> GetStatusInfoForRemoteServices(Guid? remoteVaultGuid = null)
		{
			foreach (var service in GetKnownServices())
			{
				if (remoteVaultGuid.HasValue && service.ServiceInfo.VaultGuid != remoteVaultGuid)
				{
					continue;
				}

				if (!servicesToForget.Contains(service))
				{
					yield return GetStatusInfoForRemoteService(service);
				}
			}
		}

		/// <summary>
		/// Repository services report their live connections; object-type services report declared
		/// connections, with CanOpenSessions mirroring whether each declaration is enabled.
		/// </summary>
		private RemoteServiceStatusInfo GetStatusInfoForRemoteService(IGroundLinkService service)
		{
			var connectionInfo = new List<RemoteConnectionStatusInfo>();
			var repositoryService = service as GroundLinkRepositoryService;
			if (repositoryService != null)
			{
				foreach (var connection in repositoryService.Connections)
				{
					var statusInfo = new RemoteConnectionStatusInfo()
					{
						Name = connection.Info.Name,
						Id = connection.Info.Id,
						CanOpenSessions = connection.CanOpenSessions
					};

					connectionInfo.Add(statusInfo);
				}
			}

			var objectTypeService = service as GroundLinkObjectTypeService;
			if (objectTypeService != null)
			{
				foreach (var connection in objectTypeService.ServiceInfo.GetConnections())
				{
					var statusInfo = new RemoteConnectionStatusInfo()
					{
						Name = connection.Item1.Name,
						Id = connection.Item1.Id,
						CanOpenSessions = connection.Item1.Declaration.Enabled
					};

					connectionInfo.Add(statusInfo);
				}
			}

			var statusInfoForService = new RemoteServiceStatusInfo()
			{
				ApplicationName = service.ServiceInfo.ApplicationName,
				Version = service.ServiceInfo.Version,
				Publisher = service.ServiceInfo.Publisher,
				Description = service.ServiceInfo.Description,
				Name = service.Name,
				Guid = service.ServiceInfo.Guid,
				RemoteGuid = service.ServiceInfo.RemoteGuid,
				VaultGuid = service.ServiceInfo.VaultGuid,
				VaultName = service.ServiceInfo.VaultName,
				IsConnected = service.IsConnected,
				Connections = connectionInfo,
				IsForgettable = CanServiceBeForgotten(service),
				DomainDefinition = service.RemoteDomainDefinition
			};

			return statusInfoForService;
		}

		public IEnumerable<RemoteVaultInfo> GetRemoteVaults()
		{
			// Distinct relies on RemoteVaultInfo equality to collapse services of the same vault.
			return GetStatusInfoForRemoteServices().Select(s => s.GetVaultInfo()).Distinct();
		}

		public virtual bool IsServerListening()
		{
			return RemotingServer.IsRunning;
		}

		public Exception GetLastServerError()
		{
			return RemotingServer.LastError;
		}

		public bool DebugMode => CloudAgentService.Debug;

		/// <summary>
		/// Removes the owning application from remoteApps without closing its connection, then
		/// requests an immediate structure-change notification. Throws if the service is unknown or
		/// its application is not registered.
		/// </summary>
		public void ZombifyService(Guid remoteServiceGuid)
		{
			if (!remoteServices.TryGetValue(remoteServiceGuid, out IGroundLinkService service))
			{
				throw new Exception("Unknown service.");
			}
			if (!remoteApps.TryRemove(service.AppInfo, out GroundApplication _))
			{
				throw new Exception("Application is not connected.");
			}
			ScheduleReinitialization(0);
		}

		/// <summary>
		/// Closes the remoting connection of the application that owns the service; the resulting
		/// disconnect cleanup is left to the remoting server's Disconnected event.
		/// </summary>
		public void KillServiceConnection(Guid remoteServiceGuid)
		{
			if (!remoteServices.TryGetValue(remoteServiceGuid, out IGroundLinkService service))
			{
				throw new Exception("Unknown service.");
			}
			var appInfo = remoteApps.Keys.FirstOrDefault(i => i.Equals(service.AppInfo));
			if (appInfo != null)
			{
				if (string.IsNullOrEmpty(appInfo.RemotingId))
				{
					throw new Exception("Application does not have a remoting id.");
				}

				RemotingServer.CloseConnection(appInfo.RemotingId);
			}
			else
			{
				throw new Exception("Application is not connected.");
			}
		}

		public void FloodServiceConnection(Guid remoteServiceGuid)
		{
			if (!remoteServices.TryGetValue(remoteServiceGuid, out IGroundLinkService service))
			{
				throw new Exception("Unknown service.");
			}
			var appInfo = remoteApps.Keys.FirstOrDefault(i => i.Equals(service.AppInfo));
			if (appInfo is null)
			{
				throw new Exception("Application is not connected.");
			}
			var connection = RemotingServer.GetActiveConnection(appInfo.RemotingId);
			if (connection is null)
			{
				throw new Exception("Application's connection not found.");
			}

			// Starts the application's Disconnect in the background, then sends the same test
			// message up to 100 times, stopping at the first failed send.
			var testMessage = RemotingMessageData.CreateTestMessage(4096).ToProtoBuf();
			Task.Run(() => this.remoteApps[appInfo].Disconnect());
			for (int i = 0; i < 100; i++)
			{
				try
				{
					connection.SendMessage(testMessage);
				}
				catch (Exception)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Sponsors all shared objects related to the remote application with the <paramref name="appInfo"/>.
		/// </summary>
		private void SponsorServicesAndConnectionsRemotely(RemoteApplicationInfo appInfo, IEnumerable<IGroundLinkService> registeredServices)
		{
			// Requires an active connection. When that connection sponsors locally nothing is held
			// here; otherwise the previous references are released and a new list is stored before
			// it is filled.
			var connection = RemotingServer.GetActiveConnection(appInfo.RemotingId);
			if (connection is null)
			{
				throw new InvalidOperationException($"Active connection '{appInfo.RemotingId}' not found.");
			}
			if (connection.SponsorsLocally())
			{
				return;
			}
			this.UnregisterRemoteSponsor(appInfo);
			var sponsorRef = new List<RemoteRef<object>>();
			this.sponsorsByApp[appInfo] = sponsorRef;
			foreach (GroundLinkRepositoryService service in registeredServices)
			{
				// Holds a reference to each service's remote proxy and to every remote connection
				// object it exposes.
				sponsorRef.Add(new RemoteRef<object>(service.RemoteService));
				foreach (var connected in service.Connections)
				{
					sponsorRef.Add(new RemoteRef<object>(connected.RemoteConnection));
				}
			}
		}

		private void UnregisterRemoteSponsor(RemoteApplicationInfo appInfo)
		{
			// TryRemove gives each list to one caller only, so it is released once; an application
			// without sponsors is a no-op.
			if (this.sponsorsByApp.TryRemove(appInfo, out List<RemoteRef<object>> sponsoredRefs))
			{
				foreach (var item in sponsoredRefs)
				{
					item.Release();
				}
			}
		}
	}
}
