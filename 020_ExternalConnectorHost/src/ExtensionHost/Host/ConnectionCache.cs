namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Threading.Tasks;

	using CyviRel.Common.Types;
	using CyviRel.ExternalConnectorHost.ApplicationHosting;
	using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;
	using CyviRel.Extensibility.Applications;
	using CyviRel.Extensibility.ExternalRepositories;
	using CyviRel.Extensibility.ExternalRepositories.Exceptions;
	using MFilesAPI;

	class ConnectionCache
	{
		ConcurrentDictionary<string, StoredConnection> connectionHandles = new ConcurrentDictionary<string, StoredConnection>();

		ConcurrentDictionary<string, List<string>> connectionIdsByService = new ConcurrentDictionary<string, List<string>>();

		/// <summary>
		/// Host of the connection cache.
		/// </summary>
		RepositoryConnectorHost host;

		/// <summary>
		/// Cancellation token of <see cref="host">the host</see> that nears its stop.
		/// </summary>
		CancellationTokenSource stop;

		private class UnresponsiveConnection
		{
			public DateTime UnresponsiveAt { get; private set; }

			public string Reason { get; private set; }

			public UnresponsiveConnection(DateTime unresponsiveAt, string reason)
			{
				this.UnresponsiveAt = unresponsiveAt;
				this.Reason = reason;
			}
		}

		/// <summary>
		/// Connections which timed out (or such) recently and thus should be considered unresponsive.
		/// </summary>
		ConcurrentDictionary<string, UnresponsiveConnection> unresponsiveConnections = new ConcurrentDictionary<string, UnresponsiveConnection>();

		/// <summary>
		/// Tasks which are currently running to test connection responsiveness for each connection.
		/// </summary>
		ConcurrentDictionary<string, object> responsivenessTestInProgress = new ConcurrentDictionary<string, object>();

		ContentIndexerCollection contentIndexers;

		ObjectTracker objectTracker;

		IRemoteDomainMap domainMap;

		internal ConnectionCache(
			RepositoryConnectorHost host,
			ContentIndexerCollection contentIndexers,
			ObjectTracker objectTracker,
			IRemoteDomainMap domainMap)
		{
			this.host = host;
			this.stop = CancellationTokenSource.CreateLinkedTokenSource(host.StopToken);
			this.contentIndexers = contentIndexers;
			this.objectTracker = objectTracker;
			this.domainMap = domainMap;

			this.host.Events.ConnectionStatusChanged += this.HandleConnectionStatusChanged;
		}

		public int GetConnectionCount()
		{
			return this.GetActiveConnections().Count();
		}

		public Dictionary<string, RepositoryConnection> GetRepositoryConnections()
		{
			var connectionsByStatus = new Dictionary<string, RepositoryConnection>();
			foreach (var id in connectionHandles.Keys)
			{
				ConnectionStatus status;
				StoredConnection connection;
				if (this.TryGetConnection(id, out status, out connection))
				{
					connectionsByStatus.Add(id, new RepositoryConnection { Id = id, Status = status.State.ToRepositoryConnectionStatus(), HasBackgroundUser = AuthenticationHelper.IsBackgroundUserAccessible(id, connection.ConnectionHandle, host.ServerVaultDataAccess) });
				}
				else if (status.State == ConnectionState.Unresponsive)
				{
					connectionsByStatus.Add(id, new RepositoryConnection { Id = id, Status = status.State.ToRepositoryConnectionStatus(), HasBackgroundUser = AuthenticationHelper.IsBackgroundUserAccessible(id, connection.ConnectionHandle, host.ServerVaultDataAccess) });
				}
				else
				{
					connectionsByStatus.Add(id, new RepositoryConnection { Id = id, Status = status.State.ToRepositoryConnectionStatus(), HasBackgroundUser = false });
				}
			}

			return connectionsByStatus;
		}

		public IEnumerable<KeyValuePair<string, StoredConnection>> GetActiveConnections()
		{
			foreach (var connection in this.connectionHandles)
			{
				UnresponsiveConnection unresponsiveAt;
				if (this.unresponsiveConnections.TryGetValue(connection.Key, out unresponsiveAt))
				{
					// In case A) the ping attempt actually started a lot earlier than it considered the connection unresponsive and also
					// B) the ping attempt quickly after the connection became unresponsive still took quite a while, it is possible that
					// the current ping will take longer than the ping period. However, since the ping attempt has probably been canceled when
					// the connector (or its project) was stopped anyway, this may not be a real issue.
					this.TestConnectionReponsivenessAsync(connection.Value, unresponsiveAt.UnresponsiveAt);
				}
				else
				{
					yield return connection;
				}
			}
		}

		public ConnectionStatus GetConnectionStatus(string connectionId)
		{
			ConnectionStatus status;
			StoredConnection connection;
			TryGetConnection(connectionId, out status, out connection);
			return status;
		}

		public StoredConnection GetConnection(string connectionId, bool throwExceptionIfNotFound)
		{
			ConnectionStatus status;
			StoredConnection connection;

			if (this.TryGetConnection(connectionId, out status, out connection))
			{
				return connection;
			}

			if (!throwExceptionIfNotFound)
			{
				return null;
			}

			switch (status.State)
			{
				case ConnectionState.NotFound:
					throw new NotFoundException(string.Format(ErrorStrings.ConnectionNotFound, connectionId));

				case ConnectionState.Unavailable:
					throw new AccessDeniedException(string.Format(ErrorStrings.ConnectionUnavailableOrDisabled, connectionId));
    
				case ConnectionState.Unresponsive:
					throw new UnresponsiveConnectionException(connectionId);

				default:
					throw new InvalidOperationException(string.Format("The state of the connection {0} was unexpected {1};", connectionId, status.State));
			}
		}

		public bool TryGetConnection(string connectionId, out StoredConnection connection)
		{
			ConnectionStatus status;
			StoredConnection existingConnection;
			if (this.TryGetConnection(connectionId, out status, out existingConnection))
			{
				connection = existingConnection;
				return true;
			}

			connection = null;
			return false;
		}

		public IEnumerable<string> FindRemovedConnections(HashSet<string> existingConnections)
		{
			// Get a copy of the keys so that another thread may modify the dictionary without affecting the contents of this collection.
			// Note: The keys are estimated to take about less than 2 MB of RAM when tens of thousands of connections exist in the environment.
			var allConnectionKeys = new List<string>();
			lock (this.connectionHandles)
			{
				allConnectionKeys.AddRange(this.connectionHandles.Keys);
			}

			var removedConnections = new List<string>();
			foreach (var connectionGuid in allConnectionKeys)
			{
				if (false == existingConnections.Contains(connectionGuid))
				{
					removedConnections.Add(connectionGuid);
				}
			}

			return removedConnections;
		}

		public void CreateConnectionsFromService(
			Vault adminVault,
			RemoteRef<IService> serviceHandle,
			IApplicationContext appContext)
		{

			var repositoryConnectorService = serviceHandle.Target as IRepositoryConnectorService;
			if (repositoryConnectorService == null)
			{
				return;
			}

			// Collection for storing all connections 
			var availableConnectionsInService = new Dictionary<string, RemoteRef<IRepositoryConnection>>();

			// Reload connections.
			var availableConnectionIds = repositoryConnectorService.GetRepositoryConnectionIds(
				new OperationContext { TransactionVault = adminVault },
				true);

			foreach (string connectionId in availableConnectionIds)
			{
				try
				{
					// Create an operation context for the operation context.
					// Note that on unit testing environment cloning the admin vault fails with an unconfigured vault
					Vault transactionVault = adminVault;

					if (UnitTestStatus.NotTesting)
					{
						transactionVault = new Vault();
						transactionVault.CloneFrom(adminVault);
					}

					IOperationContext operationContext = new OperationContext
					{
						TransactionVault = transactionVault,
					};
					RemoteRef<IRepositoryConnection> connectionRef = repositoryConnectorService.CreateRepositoryConnection(
						operationContext,
						connectionId).Wrap();

					// Only establish active connections.
					if (false == connectionRef.Target.CanOpenSessions)
						continue;

					// Report if any of the connections is not configured valid.
					ReportConnectionConfigurationValidity(connectionId, connectionRef);

					// Track the possibly changed tracking state.
					this.objectTracker.UpdateTrackingState(connectionId, connectionRef);

					// Check if background user has been configured by the administrator.
					RepositoryConnection connectionCbn = RepositoryConnection.CreateActive(connectionId, AuthenticationHelper.IsBackgroundUserAccessible(connectionId, connectionRef, host.ServerVaultDataAccess));

					// Create indexers for the recently activated connection.
					contentIndexers.CreateOrUpdateIndexersForConnection(connectionCbn, connectionRef, appContext);

					// Connection is intentionally not added to connectionHandles yes to prevent errors with object synchronization calls.
					RegisterConnectionSpecificEventHandlers(connectionId);
					availableConnectionsInService.Add(connectionId, connectionRef);
				}
				catch (Exception connectorError)
				{
					this.CleanConnectionDependencies(connectionId);

					// Log the error
					host.ApplicationHost.ErrorReporter.ReportError(
						host.GetConnectionFullNameAndId(connectionId),
						string.Format(ErrorStrings.NoExtRepConnectionMsg, connectionId, connectorError.Format()));
				}
			}

			this.AddConnections(repositoryConnectorService, availableConnectionsInService, appContext);
			connectionIdsByService.AddOrUpdate(repositoryConnectorService.Guid.ToString(), availableConnectionIds.ToList(), (key, oldValue) => availableConnectionIds.ToList());
		}

		/// <summary>
		/// Invalidates a connection and recreates it if recreate parameter is true, otherwise the connection will not be reestablished
		/// </summary>
		/// <param name="operationContext">Context where the external connector is invalidated</param>
		/// <param name="serviceCbn">Service associated with the connection</param>
		/// <param name="connectionId">Identifier of the connection</param>
		/// <param name="recreate">Flag telling if the connection should be reloaded</param>
		public void InvalidateConnection(IOperationContext operationContext, IRepositoryConnectorService serviceCbn, IApplicationContext applicationContextCbn, Guid applicationGuid, string connectionId, bool recreate)
		{
			lock (this.connectionHandles)
			{
				try
				{
					// Attempt to recreate the connection
					StoredConnection newConnection = null;
					if (recreate)
					{
						RemoteDomain remoteDomain = domainMap.GetRemoteDomainByApplicationGuid(applicationGuid);

						try
						{
							Ensure.NotNull(remoteDomain, "remoteDomain");
							Ensure.NotNull(serviceCbn, "serviceCbn");
							Ensure.NotNull(applicationContextCbn, "applicationContextCbn");

							// Recreate connection from loaded connections.
							newConnection = new StoredConnection(
								connectionId,
								serviceCbn.CreateRepositoryConnection(operationContext, connectionId).Wrap(),
								applicationContextCbn,
								serviceCbn.Wrap());
						}
						catch (Exception e)
						{
							host.ApplicationHost.ErrorReporter.ReportError(
								host.GetConnectionFullNameAndId(connectionId),
								string.Format(ErrorStrings.ReloadinRepositoryFailed, e.ToString()));
						}
					}

					// Get the current connection.
					StoredConnection oldConnection = null;
					bool connectionExists = connectionHandles.TryGetValue(connectionId, out oldConnection);

					if (recreate && newConnection != null)
					{
						// Replace or remove old connection handles table.
						if (connectionExists)
						{
							this.TryUpdateConnectionNts(connectionId, newConnection, oldConnection);
						}
						else
						{
							this.TryAddConnectionNts(connectionId, newConnection);
						}
					}

					// Unregister event handlers for the old connection
					if (oldConnection != null && oldConnection.Connection.CanOpenSessions)
					{
						this.UnregisterConnectionSpecificEventHandlers(connectionId);
						UnresponsiveConnection removedStatus;
						this.unresponsiveConnections.TryRemove(connectionId, out removedStatus);
					}

					// Register event handlers for the new connection.
					if (newConnection != null && newConnection.Connection.CanOpenSessions)
					{
						this.RegisterConnectionSpecificEventHandlers(connectionId);
					}

					// Remove the connection if new connection is not acquired.
					if (newConnection == null)
					{
						TryRemoveConnection(connectionId, out oldConnection);
					}

					// Track the possibly changed tracking state.
					this.objectTracker.UpdateTrackingState(connectionId, newConnection?.ConnectionHandle);

					// Start or stop indexing.
					RepositoryConnection connection;
					if (newConnection != null)
					{
						connection = RepositoryConnection.CreateActive(connectionId, AuthenticationHelper.IsBackgroundUserAccessible(connectionId, newConnection.ConnectionHandle, host.ServerVaultDataAccess));
					}
					else
					{
						connection = RepositoryConnection.CreateDisabled(connectionId);
					}
					contentIndexers.CreateOrUpdateIndexersForConnection(connection, newConnection?.ConnectionHandle, applicationContextCbn);

					// Indicate that the configuration was updated.
					// This mostly affects unit testing.
					if (recreate)
					{
						host.Events.ConnectionConfigurationUpdated(connectionId);
					}
					else
					{
						host.Events.ConnectionInvalidated(connectionId);
					}

					// Update the indexing options in the database, so that all vaults will be notified of the changed indexing settings
					if ((oldConnection != null && oldConnection.Connection.CanOpenSessions) || (newConnection != null && newConnection.Connection.CanOpenSessions))
					{
						Task.Run(() => this.NotifyIndexingOptionsChange(connectionId));
					}

					if (serviceCbn != null)
					{
						// Fetch connections from service.
						IEnumerable<string> availableConnectionIds = serviceCbn.GetRepositoryConnectionIds(
							operationContext,
							false);

						// Sync connection ids to cache.
						connectionIdsByService.AddOrUpdate(serviceCbn.Guid.ToString(), availableConnectionIds.ToList(), (key, oldValue) => availableConnectionIds.ToList());
					}
				}
				catch (Exception)
				{
					this.CleanConnectionDependencies(connectionId);
					throw;
				}
			}
		}

		private bool TryGetConnection(string connectionId, out ConnectionStatus status, out StoredConnection connection)
		{
			StoredConnection existingConnection;
			if (false == connectionHandles.TryGetValue(connectionId, out existingConnection))
			{
				// Check if the connection was removed by user.
				bool maybeRemoved = false;
				foreach (var cachedConnections in connectionIdsByService)
				{
					if (cachedConnections.Value.Where(c => c == connectionId).Any())
					{
						maybeRemoved = true;
					}
				}

				if (maybeRemoved)
				{
					status = ConnectionStatus.CreateDisabled(connectionId, ConnectionState.Unavailable);
				}
				else
				{
					status = ConnectionStatus.CreateDisabled(connectionId, ConnectionState.NotFound);
				}

				connection = null;
				return false;
			}
			
			if (!existingConnection.Connection.CanOpenSessions)
			{
				status = ConnectionStatus.CreateDisabled(connectionId, ConnectionState.Unavailable);
				connection = existingConnection;
				return false;
			}

			UnresponsiveConnection unresponsiveAt;
			if (this.unresponsiveConnections.TryGetValue(connectionId, out unresponsiveAt))
			{
				// In case A) the ping attempt actually started a lot earlier than it considered the connection unresponsive and also
				// B) the ping attempt quickly after the connection became unresponsive still took quite a while, it is possible that
				// the current ping will take longer than the ping period. However, since the ping attempt has probably been canceled when
				// the connector (or its project) was stopped anyway, this may not be a real issue.
				this.TestConnectionReponsivenessAsync(existingConnection, unresponsiveAt.UnresponsiveAt);

				status = ConnectionStatus.CreateDisabledWithReason(connectionId, ConnectionState.Unresponsive, unresponsiveAt.Reason);
				connection = existingConnection;
				return false;
			}

			status = ConnectionStatus.CreateEnabled(connectionId);
			connection = existingConnection;

			return true;
		}

		private void AddConnections(
				IRepositoryConnectorService repositoryConnectorService,
				IEnumerable<KeyValuePair<string, RemoteRef<IRepositoryConnection>>> availableConnectionsInService,
				IApplicationContext appContext)
		{
			foreach (var availableConnection in availableConnectionsInService)
			{
				this.TryAddConnectionNts(
					availableConnection.Key,
					new StoredConnection(
						availableConnection.Key,
						availableConnection.Value,
						appContext,
						repositoryConnectorService.Wrap()
					)
				);
			}
		}

		private void TryAddConnectionNts(string connectionId, StoredConnection connection)
		{
			this.connectionHandles.TryAdd(connectionId, connection);
			this.StartLogging(connectionId, connection);
		}

		private void TryUpdateConnectionNts(string connectionId, StoredConnection connection, StoredConnection oldConnection)
		{
			this.StopLogging(connectionId, oldConnection);

			this.connectionHandles.TryUpdate(connectionId, connection, oldConnection);
			this.StartLogging(connectionId, connection);
		}

		/// <summary>
		/// Cleans references to connection object from several lookup tables
		/// </summary>
		/// <param name="connectionId">Guid of the extrenal repository</param>
		/// <remarks>
		/// Client needs to take care of thread locking with <see cref="ConnectionCache.connectionHandles"/>
		/// </remarks>
		private void CleanConnectionDependencies(string connectionId)
		{
			StoredConnection connection = null;
			TryRemoveConnection(connectionId, out connection);

			this.UnregisterConnectionSpecificEventHandlers(connectionId);

			// Track the possibly changed tracking state.
			this.objectTracker.UpdateTrackingState(connectionId, null);

			// Stop indexers for the recently activated connection.
			RepositoryConnection repositoryConnection = RepositoryConnection.CreateDisabled(connectionId);
			contentIndexers.CreateOrUpdateIndexersForConnection(repositoryConnection, null, null);
		}

		private void TestConnectionAlivenessAsync(StoredConnection connection)
		{
			UnresponsiveConnection unresponsiveConnection;
			if (this.unresponsiveConnections.TryGetValue(connection.Id, out unresponsiveConnection))
			{
				this.TestConnectionReponsivenessAsync(connection, unresponsiveConnection.UnresponsiveAt);
			}
			else
			{
				this.TestConnectionReponsivenessAsync(connection, Constants.ZeroFileTimeUtc);
			}
		}

		private void TestConnectionReponsivenessAsync(StoredConnection connection, DateTime lastTimeoutTestAt)
		{
			if (false == connection.ResponsivenessCheck.Enabled)
			{
				return;
			}

			if (this.HasTestedResponsivenessRecently(connection, lastTimeoutTestAt, DateTime.UtcNow))
			{
				return;
			}

			Task.Run(
					() =>
					{
						// Avoid concurrent pings from multiple tasks.
						object testLock = this.responsivenessTestInProgress.GetOrAdd(connection.Id, new object());
						if (false == Monitor.TryEnter(testLock))
						{
							return;
						}

						try
						{
							DateTime startedAt = DateTime.UtcNow;

							// Test if another ping has been performed after the start of this task (maybe the connection has been reactivated between)
							UnresponsiveConnection lastTestedAt;
							if (this.unresponsiveConnections.TryGetValue(connection.Id, out lastTestedAt) &&
								this.HasTestedResponsivenessRecently(connection, lastTimeoutTestAt, lastTestedAt.UnresponsiveAt))
							{
								return;
							}

							// Vault reference can be anything as only connection specific pings are supported
							host.PingNoUserInteraction(CallContext.Background, connection);

							DateTime pingFinishedAt = DateTime.UtcNow;

							// If the previous ping finished before the ping period has elapsed, everything is fine
							if (startedAt.AddSeconds(connection.ResponsivenessCheck.TimeoutInSeconds) > pingFinishedAt)
							{
								UnresponsiveConnection removedConnection;
								this.unresponsiveConnections.TryRemove(connection.Id, out removedConnection);
								this.NotifyIndexingOptionsChange(connection.Id);
								return;
							}

							this.ResponsivenessCheckFailed(connection, pingFinishedAt, null); 
						}
						catch (Exception err)
						{
							this.ResponsivenessCheckFailed(connection, DateTime.UtcNow, err);
						}
						finally
						{
							Monitor.Exit(testLock);
						}
					},
					stop.Token)
				.ContinueWith(
					task =>
					{
						// Testing the connection responsiveness should not crash the server in any case
						if (task.IsFaulted)
						{
							this.host.ApplicationHost.ErrorReporter.ReportError(
								connection.GetConnectionFullNameAndId(),
								task.Exception);
						}
					});
		}

		private void ResponsivenessCheckFailed(StoredConnection connection, DateTime failedAt, Exception errCbn)
		{
			string reason = errCbn != null ? errCbn.Message : string.Format(ErrorStrings.ResponsivenessCheckTimedOut, connection.Id);

			UnresponsiveConnectionStatusUpdate updateStatus = this.UpdateUnresponsiveConnectionStatus(connection.Id, new UnresponsiveConnection(DateTime.UtcNow, reason));
			if (updateStatus == UnresponsiveConnectionStatusUpdate.New)
			{
				this.NotifyIndexingOptionsChange(connection.Id);
			}

			// Report only a message for the first error
			if (updateStatus != UnresponsiveConnectionStatusUpdate.None && connection.ResponsivenessCheck.ReportErrors)
			{
				if (errCbn == null)
				{
					string message = string.Format(ErrorStrings.ResponsivenessCheckTimedOut, connection.Id);
					host.ApplicationHost.ErrorReporter.ReportWarning(connection.Id, message);
				}
				else
				{
					host.ApplicationHost.ErrorReporter.ReportError(connection.GetConnectionFullNameAndId(), errCbn);
				}
			}
		}

		private UnresponsiveConnectionStatusUpdate UpdateUnresponsiveConnectionStatus(string connectionId, UnresponsiveConnection updatedStatus)
		{
			// If the status is not updated for some reason, re-check the status
			bool valueExisted = false;
			if (this.unresponsiveConnections.AddOrUpdate(
					connectionId,
					updatedStatus,
					(id, previous) =>
					{
						valueExisted = true;
						if (updatedStatus.UnresponsiveAt > previous.UnresponsiveAt)
						{
							return updatedStatus;
						}

						return previous;
					}).UnresponsiveAt != updatedStatus.UnresponsiveAt)
			{
				return UnresponsiveConnectionStatusUpdate.None;
			}

			if (!valueExisted)
			{
				return UnresponsiveConnectionStatusUpdate.New;
			}

			return UnresponsiveConnectionStatusUpdate.Updated;
		}

		private void NotifyIndexingOptionsChange(string connectionId)
		{
			host.ServerVaultDataAccess.NotifyIndexingOptionsChange(CallContext.Background.CallInformation, connectionId);
		}

		private enum UnresponsiveConnectionStatusUpdate
		{
			None,
			New,
			Updated
		}

		private bool TryRemoveConnection(string connectionId, out StoredConnection connection)
		{
			UnresponsiveConnection _;
			this.unresponsiveConnections.TryRemove(connectionId, out _);

			bool result = this.connectionHandles.TryRemove(connectionId, out connection);
			if (result)
			{
				this.StopLogging(connectionId, connection);
			}

			return result;
		}

		private void RegisterConnectionSpecificEventHandlers(string connectionId)
		{
			var eventHandlers = host.ConnectionEvents(connectionId);
			eventHandlers.ObjectsChanged += this.HandleObjectsChanged;
			eventHandlers.OperationFailed += this.HandleOperationFailed;
		}

		private void UnregisterConnectionSpecificEventHandlers(string connectionId)
		{
			var eventHandlers = host.ConnectionEvents(connectionId);
			eventHandlers.OperationFailed -= this.HandleOperationFailed;
			eventHandlers.ObjectsChanged -= this.HandleObjectsChanged;
		}

		private void StartLogging(string connectionId, StoredConnection connection)
		{
			var declaration = connection.Connection.Declaration;
			TraceHelper.StartLogging(connection.Id, declaration.DisplayName, declaration.DebugOptions.LoggingOptions, connection.ApplicationContext, host.ApplicationHost.ErrorReporter);
		}

		private void StopLogging(string connectionId, StoredConnection connection)
		{
			var declaration = connection.Connection.Declaration;
			TraceHelper.StopLogging(connection.Id, declaration.DisplayName, declaration.DebugOptions.LoggingOptions, host.ApplicationHost.ErrorReporter);
		}

		private void HandleObjectsChanged(object source, ObjectEventArgs args)
		{
			// Don't use async version

			// Removed connectors must not keep references tot hem in the cross domain object tracking
			// Updates must not be reverted by updating object from the old connector version
			this.host.ServerVaultDataAccess.RemoveObjects(
				CallContext.Background.CallInformation,
				args.RemovedObjects.Select(ro => ro.OriginalObjVer));
		}

		private void HandleOperationFailed(object source, ConnectionOperationFailedEventArgs args)
		{
			StoredConnection connection;
			if (args.MaybeTimeout && connectionHandles.TryGetValue(args.ConnectionId, out connection))
			{
				// If the error really is caused by a timeout, most operations would fail until the connection is restored. When the
				// connector does not properly handle timeout errors, this would usually cause errors in all client operations. To
				// mitigate this, report the connector unresponsive and continue ignoring all operations with the connection on that period.
				this.TestConnectionAlivenessAsync(connection);
			}
		}

		private void HandleConnectionStatusChanged(object source, ConnectionStatusEventArgs args)
		{
			// Manually recreated should clear the possible timeout information
			UnresponsiveConnection removedStatus;
			this.unresponsiveConnections.TryRemove(args.ConnectionId, out removedStatus);
		}

		private void ReportConnectionConfigurationValidity(string connectionId, RemoteRef<IRepositoryConnection> connection)
		{
			var declaration = connection.Target.Declaration;

			// Report warnings for obsolete settings.
			if (false == AuthenticationHelper.IsBackgroundUserAccessible(connectionId, connection, this.host.ServerVaultDataAccess))
			{
				if (declaration.AssociationOptions.AssociationMethods.Any(method => method.Enabled))
				{
					this.host.ApplicationHost.ErrorReporter.ReportWarning(declaration.DisplayName, ErrorStrings.AutomaticUserAssociationRequiresIndexerUser);
				}
			}
		}

		private bool HasTestedResponsivenessRecently(StoredConnection connection, DateTime lastTimeoutTestAt, DateTime testStartedAt)
		{
			// Avoid testing a timed out connection if it has been done recently; there is no need to call the connection again
			// if it is known that it is timeout.
			return lastTimeoutTestAt.AddSeconds(connection.ResponsivenessCheck.PeriodInSeconds) >= DateTime.UtcNow;
		}
	}
}
