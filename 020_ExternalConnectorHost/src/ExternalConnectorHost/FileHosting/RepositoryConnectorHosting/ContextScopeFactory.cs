using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	internal class ContextScopeFactory
	{
		public ContextScopeFactory(RepositoryConnectorHost host, IServerVaultDataAccess dataAccess, ObjectTracker tracker)
		{
			this.host = host;
			this.serverVaultDataAccess = dataAccess;
			this.objectTracker = tracker;

			this.repositorySessions = new RepositorySessionCache(this.host);

			this.objectEventDelegates[typeof(VersionVisibilityCheckResponse)] = (context, affectedObjects) => this.host.Events.RaiseObjectEventsFromVisiblityResponse(
				context,
				affectedObjects as IConnectorOperationResultForEvents<VersionVisibilityCheckResponse>
		   );

			this.objectEventDelegates[typeof(UpdatedObjectVersionDataResponse)] = (context, affectedObjects) =>
				this.host.Events.RaiseObjectEventsFromObjectVersionDataResponse(
					context,
					affectedObjects as IConnectorOperationResultForEvents<ObjectVersionDataResponse>
			   );

			this.objectEventDelegates[typeof(ObjectVersionDataResponse)] = (context, affectedObjects) =>
				this.host.Events.RaiseObjectEventsFromObjectVersionDataResponse(
					context,
					affectedObjects as IConnectorOperationResultForEvents<ObjectVersionDataResponse>
			   );

			this.objectEventDelegates[typeof(ConnectorCallResult)] = (context, affectedObjects) => this.host.Events.RaiseObjectEventsFromConnectorCallResult(
				context,
				affectedObjects as IConnectorOperationResultForEvents<ConnectorCallResult>
				);
		}
		private readonly RepositoryConnectorHost host;
		private readonly IServerVaultDataAccess serverVaultDataAccess;
		private readonly RepositorySessionCache repositorySessions;
		private readonly ObjectTracker objectTracker;

		/// <summary>
		/// Dictionary for delegates which are responsible for raising certain ObjectEvents.
		/// Takes in as parameters executed context and a matching affected objects type (IConnectorOperationResultForEvents{T})
		/// Expected IConnectorOperationResultForEvents are: 
		/// VersionVisibilityCheckResponse
		/// UpdatedObjectVersionDataResponse
		/// ObjectVersionDataResponse
		/// ConnectorCallResult
		/// </summary>
		private readonly Dictionary<Type, Action<RepositoryConnectorContext, IConnectorOperationResultForEvents<IResponse>>> objectEventDelegates = new Dictionary<Type, Action<RepositoryConnectorContext, IConnectorOperationResultForEvents<IResponse>>>();

		/// <summary>
		/// Runs the given handler in a context scope using the given user to authenticate with the connection. 
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <typeparam name="TResult">The return type of the operation, the returned value is returned to caller of this method.</typeparam>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="connectionId">Defines the connection the caller would like to connect.</param>
		/// <param name="earData">The data on the user that requested the action. This is used to impersonate the user serverside in case the external connector requests I/O from within the handler.</param>
		/// <param name="denyUserInteraction">If true, requests to launch authentication UIs are denied. If false, requests to launch authentication UI are allowed. Value provided to <see cref="RepositoryConnectorContext.DenyUserInteraction"/>.</param>
		/// <param name="handler">The method to be called within the context scope. This will be only called if the user has access to the connection.</param>
		/// <returns>The result of the given handler.</returns>
		/// <exception cref="ConnectorException">Thrown if something goes wrong when connecting to external repository.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = @"Handler is not allowed to Dispose() the context object by contract
							but it may legally acquire ownership of the state of the context
							object by calling Detach().")]
		public TResult ForSystem<TResult>(
			CallContext ctx,
			string connectionId,
			CyviRel.Common.Types.ExtensionAuthenticationResponse earData,
			DenyUserInteraction denyUserInteraction,
			Func<RepositoryConnectorContext, TResult> handler)
		{
			return ForSystem(ctx, connectionId, earData, ExplicitLogin.No, denyUserInteraction, handler);
		}


		/// <summary>
		/// Runs the given handler in a context scope using the given user to authenticate with the connection. 
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// This method also allows you to define if the operation is an explicit login operation and connection credentials should be saved.
		/// </summary>
		/// <typeparam name="TResult">The return type of the operation, the returned value is returned to caller of this method.</typeparam>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="connectionId">Defines the connection the caller would like to connect.</param>
		/// <param name="earData">The data on the user that requested the action. This is used to impersonate the user serverside in case the external connector requests I/O from within the handler.</param>
		/// <param name="explicitLogin">If true, the login request is explicit, most commonly triggered by the user requesting for explicit login with '__connector_request_explicit_login'. If false only implicit login.</param>
		/// <param name="denyUserInteraction">If true, requests to launch authentication UIs are denied. If false, requests to launch authentication UI are allowed. Value provided to <see cref="RepositoryConnectorContext.DenyUserInteraction"/>.</param>
		/// <param name="handler">The method to be called within the context scope. This will be only called if the user has access to the connection.</param>
		/// <returns>The result of the given handler.</returns>
		/// <exception cref="ConnectorException">Thrown if something goes wrong when connecting to external repository.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = @"Handler is not allowed to Dispose() the context object by contract
							but it may legally acquire ownership of the state of the context
							object by calling Detach().")]
		public TResult ForSystem<TResult>(
			CallContext ctx,
			string connectionId,
			CyviRel.Common.Types.ExtensionAuthenticationResponse earData,
			ExplicitLogin explicitLogin,
			DenyUserInteraction denyUserInteraction,
			Func<RepositoryConnectorContext, TResult> handler)
		{
			EffectiveUser effectiveUser = null;
			StoredConnection storedConnection = null;

			try
			{
				storedConnection = this.host.GetConnection(connectionId, true);
				effectiveUser = AuthenticationHelper.ResolveEffectiveUser(ctx, connectionId, earData, storedConnection.ConnectionHandle, out var mfcas, out var ear);

				using (RepositoryConnectorContext context = RepositoryConnectorContext.CreateContext(
					effectiveUser,
					ctx,
					new ConnectionContext(storedConnection),
					this.repositorySessions,
					this.serverVaultDataAccess,
					this.host.NativeConverter,
					earData,
					ear,
					mfcas,
					explicitLogin,
					denyUserInteraction))
				{
					var result = handler(context);
					context.Close();
					return result;
				}
			}
			catch (ConnectorException exc)
			{
				if (AuthenticationHelper.CanRemoveInvalidCredentials(effectiveUser, exc))
				{
					AuthenticationHelper.RemoveInvalidCredentials(ctx, effectiveUser, connectionId, storedConnection?.ConnectionHandle, host);
				}
				this.RaiseOperationFailedEvent(connectionId, exc);
				throw;
			}
			catch (Exception exc)
			{
				this.RaiseOperationFailedEvent(connectionId, exc);
				throw;
			}
		}

		/// <summary>
		/// Runs the given handler in a context scope using the given user to authenticate with the connection. 
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="connection">The connection the caller would like to connect.</param>
		/// <param name="earData">The data on the user that requested the action. This is used to impersonate the user serverside in case the external connector requests I/O from within the handler.</param>
		/// <param name="explicitLogin">If true, the login request is explicit, most commonly triggered by the user requesting for explicit login with '__connector_request_explicit_login'.</param>
		/// <param name="denyUserInteraction">If true, requests to launch authentication UIs are denied. If false, requests to launch authentication UI are allowed. Value provided to <see cref="RepositoryConnectorContext.DenyUserInteraction"/>.</param>
		/// <param name="handler">The method to be called within the context scope. This will be only called if the user has access to the connection.</param>
		/// <exception cref="ConnectorException">Thrown if something goes wrong when connecting to external repository.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = @"Handler is not allowed to Dispose() the context object by contract
							but it may legally acquire ownership of the state of the context
							object by calling Detach().")]
		public void ForConnection(
			CallContext ctx,
			StoredConnection connection,
			CyviRel.Common.Types.ExtensionAuthenticationResponse earData,
			ExplicitLogin explicitLogin,
			DenyUserInteraction denyUserInteraction,
			Action<RepositoryConnectorContext> handler)
		{
			EffectiveUser effectiveUser = null;

			try
			{
				effectiveUser = AuthenticationHelper.ResolveEffectiveUser(ctx, connection.Id, earData, connection.ConnectionHandle, out var mfcas, out var ear);

				using (RepositoryConnectorContext context = RepositoryConnectorContext.CreateContext(
					effectiveUser,
					ctx,
					new ConnectionContext(connection),
					this.repositorySessions,
					this.serverVaultDataAccess,
					this.host.NativeConverter,
					earData,
					ear,
					mfcas,
					explicitLogin,
					denyUserInteraction))
				{
					handler(context);
					context.Close();
				}
			}
			catch (ConnectorException exc)
			{
				if (AuthenticationHelper.CanRemoveInvalidCredentials(effectiveUser, exc))
				{
					AuthenticationHelper.RemoveInvalidCredentials(ctx, effectiveUser, connection.Id, connection?.ConnectionHandle, host);
				}
				this.RaiseOperationFailedEvent(connection.Id, exc);
				throw;
			}
			catch (Exception exc)
			{
				this.RaiseOperationFailedEvent(connection.Id, exc);
				throw;
			}
		}

		/// <summary>
		/// Runs the given handler in a context scope using the given user to authenticate with the connection. 
		/// Will only remove cached connector sessions but will not create new ones if the user or the connection to the repository have no existing sessions.
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <typeparam name="TResult">The return type of the operation, the returned value is returned to caller of this method.</typeparam>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="connectionId">Defines the connection the caller would like to connect.</param>
		/// <param name="handler">The method to be called within the context scope. This will be only called if the user has access to the connection.</param>
		/// <returns>The results of the given handler; the results are not in any specific order.</returns>
		/// <exception cref="ConnectorException">Thrown if something goes wrong when connecting to external repository.</exception>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = @"Handler is not allowed to Dispose() the context object by contract
							but it may legally acquire ownership of the state of the context
							object by calling Detach().")]
		public IEnumerable<TResult> ForSystemByUserExistingOnly<TResult>(
			CallContext ctx,
			string connectionId,
			Func<RepositoryConnectorContext, TResult> handler)
		{
			StoredConnection connection = null;
			EffectiveUser effectiveUser = null;

			try
			{
				connection = host.GetConnection(connectionId, true);
				effectiveUser = AuthenticationHelper.ResolveEffectiveUser(
					ctx, 
					connectionId, 
					connection.ConnectionHandle, 
					out var mfcas);

				if (!repositorySessions.TryRemoveSessionsOfUser(effectiveUser, out var sessionsOfUser))
				{
					return null;
				}

				var contexts =
					RepositoryConnectorContext.GetAllExistingContextsByUser(
						effectiveUser,
						ctx,
						new ConnectionContext(connection),
						sessionsOfUser,
						this.repositorySessions,
						this.serverVaultDataAccess,
						this.host.NativeConverter);


				var result = new List<TResult>();
				foreach (var context in contexts)
				{
					var res = handler(context);
					context.Close();
					result.Add(res);
				}

				// if there are still sessions remaining, store them back.
				if (sessionsOfUser.GetSessionCount(connectionId) > 0)
				{
					repositorySessions.TryRestoreSessionsOfUser(effectiveUser, sessionsOfUser);
				}

				return result;
			}
			catch (ConnectorException exc)
			{
				if (AuthenticationHelper.CanRemoveInvalidCredentials(effectiveUser, exc))
				{
					AuthenticationHelper.RemoveInvalidCredentials(ctx, effectiveUser, connectionId, connection?.ConnectionHandle, host);
				}
				this.RaiseOperationFailedEvent(connectionId, exc);
				throw;
			}
			catch (Exception exc)
			{
				this.RaiseOperationFailedEvent(connectionId, exc);
				throw;
			}
		}

		/// <summary>
		/// Runs the given handler in a context scope using a system account to authenticate with the connection. 
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="objIDs">All object identifiers known locally to use by CyviRel server.</param>
		/// <param name="requiredChecks">Checks which must be fulfilled for the operation to continue.</param>
		/// <param name="denyUserInteraction">If true, requests to launch authentication UIs are denied. If false, requests to launch authentication UI are allowed. Value provided to <see cref="RepositoryConnectorContext.DenyUserInteraction"/>.</param>
		/// <param name="handler">The method to be called within the context scope. This will be only called if the user has access to the connection.</param>
		/// <param name="errorHandler">If it's set and a connection can't be accessed, the result is generated from this callback instead of raising an error.</param>
		/// <typeparam name="TMFilesIdentity">ObjID or Objver</typeparam>
		/// <typeparam name="TMFilesResult">The type of the object to return.</typeparam>
		/// <returns>The results of the given handler; the results are not in any specific order.</returns>
		public IEnumerable<TMFilesResult> ForLocalProcessingOfObjectsBySystem<TMFilesIdentity, TMFilesResult>(
			CallContext ctx,
			IEnumerable<TMFilesIdentity> objIDs,
			OperationPreconditions requiredChecks,
			DenyUserInteraction denyUserInteraction,
			Func<IEnumerable<TMFilesIdentity>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> handler,
			Func<IEnumerable<TMFilesIdentity>, IEnumerable<TMFilesResult>> errorHandler = null // Optional. If set, it defines the result if error occurs instead of raising error.
		) where TMFilesIdentity : CyviRel.Common.Types.ObjID
		{
			var splitter = new SystemObjectSplitter<TMFilesIdentity, TMFilesResult>(this.objectTracker);
			splitter.SetTargets(objIDs.ToList());
			foreach (var objsOfSystem in splitter.TargetIdentities)
			{
				try
				{
					var allObjsOfSystem = this.ForSystem(ctx, objsOfSystem.Key, null, denyUserInteraction, context =>
					{
						// Perform precondition checks
						EnsureObjectRequestPreconditionsMet(ctx, objsOfSystem.Value.Select(obj => obj.ToIdentity()), requiredChecks, context);
						return handler(objsOfSystem.Value, context).Zip(objsOfSystem.Value, (result, connectorIdentity) => Tuple.Create(connectorIdentity, result)).ToList();
					});
					splitter.MergeToResults(objsOfSystem.Key, allObjsOfSystem.ToList());
				}
				catch (Exception exc)
				{
					// If some error handler was defined, generate results and add to the final result. If not, raise as error.
					if (!TryProcessErrorsOfConnection(
							splitter,
							objsOfSystem,
							errorHandler
						))
					{
						this.RaiseOperationFailedEvent(objsOfSystem.Key, exc);
						throw;
					}
				}
			}
			return splitter.ResultObjects;
		}

		/// <summary>
		/// Performs the search to a single object identifier.
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <typeparam name="TMFilesId">M-Files object identifier type.</typeparam>
		/// <typeparam name="TConnectorResult">The result shared by external connectors.</typeparam>
		/// <typeparam name="TMFilesResult">The result wanted by M-Files server.</typeparam>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="objId">The M-Files object identifier.</param>
		/// <param name="requiredChecks">Checks which must be fulfilled for the operation to continue.</param>
		/// <param name="operationContext">Connector operation identifier triggering <see cref="ConnectorOperationForEvents"/> event.</param>
		/// <param name="handler">Handler retrieving a response from external connector.</param>
		/// <param name="converter">Converter to convert the external connector result to M-Files result.</param>
		/// <returns>M-Files result of type <typeparamref name="TMFilesResult"/>.</returns>
		public TMFilesResult ForObject<TMFilesId, TConnectorResult, TMFilesResult>(
			CallContext ctx, 
			TMFilesId objId, 
			OperationPreconditions requiredChecks, 
			OperationContextForEvents operationContext,
			Func<RepositoryConnectorContext, TConnectorResult> handler,
			Func<RepositoryConnectorContext, TConnectorResult, TMFilesResult> converter)
				where TMFilesId : CyviRel.Common.Types.ObjID
				where TConnectorResult : class, IResponse
		{
			return this.ForSystem(ctx, objId.RepositoryConnectionId, null, DenyUserInteraction.No, context =>
			{
				// Perform precondition checks
				EnsureObjectRequestPreconditionsMet(
					ctx, 
					new []{ (ObjectVersionIdentity)objId.ToIdentity() }, 
					requiredChecks, 
					context
				);

				var connectorResult = handler(context);

				// Raise object event.
				var affectedObjects = new ConnectorOperationResultForEvents<TConnectorResult>(operationContext, new[] { connectorResult });
				this.RaiseObjectEvents(context, affectedObjects);
				// Throw if failed
				ErrorHelper.ThrowIfFailed(connectorResult, requiredChecks.RequiredAccess, ErrorHelper.OnError.AlwaysThrow);

				return converter(context, connectorResult);
			});
		}


		/// <summary>
		/// Performs the search to a single object identifier. This method will not raise any events.
		/// This method is intended to be used internally by the host only and usage from the external connector should be avoided.
		/// </summary>
		/// <typeparam name="TMFilesId">M-Files object identifier type.</typeparam>
		/// <typeparam name="TConnectorResult">The result shared by external connectors.</typeparam>
		/// <typeparam name="TMFilesResult">The result wanted by M-Files server.</typeparam>
		/// <param name="ctx">The call context of the M-Files server.</param>
		/// <param name="objId">The M-Files object identifier.</param>
		/// <param name="requiredChecks">Checks which must be fulfilled for the operation to continue.</param>
		/// <param name="handler">Handler retrieving a response from external connector.</param>
		/// <param name="converter">Converter to convert the external connector result to M-Files result.</param>
		/// <returns>M-Files result of type <typeparamref name="TMFilesResult"/>.</returns>
		public TMFilesResult ForObjectSkipEvents<TMFilesId, TConnectorResult, TMFilesResult>(
			CallContext ctx,
			TMFilesId objId,
			OperationPreconditions requiredChecks,
			Func<RepositoryConnectorContext, TConnectorResult> handler,
			Func<RepositoryConnectorContext, TConnectorResult, TMFilesResult> converter)
				where TMFilesId : CyviRel.Common.Types.ObjID
		{
			return this.ForSystem(ctx, objId.RepositoryConnectionId, null, DenyUserInteraction.No, context =>
			{
				// Perform precondition checks
				EnsureObjectRequestPreconditionsMet(
					ctx,
					new[] { objId.ToIdentity() },
					requiredChecks,
					context
				);

				var connectorResult = handler(context);

				#region Object Event Logic
				if (this.objectEventDelegates.ContainsKey(typeof(TMFilesResult)))
				{
					throw new InvalidOperationException($"An event handler has been specified for the type ${typeof(TConnectorResult)}.");
				}
				#endregion

				return converter(context, connectorResult);
			});
		}

		/// <summary>
		/// Performs the search to a single object-file-version. This method will not raise any events.
		/// </summary>
		/// <param name="handler">Cannot be null.</param>
		/// <param name="converter">Cannot be null.</param>
		public TMFilesResult ForObjectFileSkipEvents<TConnectorResult, TMFilesResult>(
			CallContext ctx,
			CyviRel.Common.Types.ObjFileVer fileVersion,
			OperationPreconditions requiredChecks,
			Func<RepositoryConnectorContext, TConnectorResult> handler,
			Func<RepositoryConnectorContext, TConnectorResult, TMFilesResult> converter)
		{
			return this.ForSystem(ctx, fileVersion.ObjId.RepositoryConnectionId, null, DenyUserInteraction.No, context =>
			{
				// Perform precondition checks
				EnsureObjectRequestPreconditionsMet(
					ctx,
					new[] { fileVersion.ObjId.ToIdentity() },
					requiredChecks,
					context
				);

				var connectorResult = handler(context);

				#region Object Event Logic
				if (this.objectEventDelegates.ContainsKey(typeof(TMFilesResult)))
				{
					throw new InvalidOperationException($"An event handler has been specified for the type ${typeof(TConnectorResult)}.");
				}
				#endregion

				return converter(context, connectorResult);
			});
		}

		/// <summary>
		/// Performs the search for mupltiple object-file-versions. This method will not raise any events.
		/// </summary>
		public List<TMFilesResult> ForObjectFilesSkipEvents<TConnectorResult, TMFilesResult>(
			CallContext ctx,
			IEnumerable<CyviRel.Common.Types.ObjFileVer> fileVersions,
			OperationPreconditions requiredChecks,
			Func<RepositoryConnectorContext, IReadOnlyCollection<ObjectFileVersionIdentity>, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<RepositoryConnectorContext, IEnumerable<TConnectorResult>, IEnumerable<TMFilesResult>> converter) where TConnectorResult : IResponse
		{
			var splitter = new SystemObjectFileSplitter<TMFilesResult>();
			splitter.SetTargets(fileVersions.ToList());
			foreach (var objsOfSystem in splitter.TargetIdentities)
			{
				var allObjsOfSystem = this.ForSystem(ctx, objsOfSystem.Key, null, DenyUserInteraction.No, context =>
				{
					// Perform precondition checks
					EnsureObjectRequestPreconditionsMet(
						ctx, 
						objsOfSystem.Value.Select(obj => 
							obj.ObjId.ToIdentity(false)), 
						requiredChecks, 
						context
					);

					var ids = objsOfSystem.Value.Select(objfilever => objfilever.ToIdentity()).ToList();
					var allResults = unorderedHandler(context, ids);
					foreach (var item in allResults)
					{
						ErrorHelper.ThrowIfFailed(item, requiredChecks.RequiredAccess, ErrorHelper.OnError.AlwaysThrow);
					}

					var unorderedByIdentity = allResults.ToDictionary(item => item.RequestedIdentity);
					var orderedFileData = ids.Select(inputId =>
					{
						if (unorderedByIdentity.TryGetValue(inputId, out TConnectorResult result))
						{
							return result;
						}
						throw new Exception(string.Format(ErrorStrings.NoResultForObjectFile, inputId.Id));
					}).Cast<TConnectorResult>();

					#region Object Event Logic
					if (this.objectEventDelegates.ContainsKey(typeof(TMFilesResult)))
					{
						throw new InvalidOperationException($"An event handler has been specified for the type ${typeof(TConnectorResult)}.");
					}
					#endregion

					return converter(context, orderedFileData).ToList();
				});
				splitter.MergeToResults(allObjsOfSystem.Zip(objsOfSystem.Value, (cyvirelResult, cyvirelId) => Tuple.Create(cyvirelId, cyvirelResult)).ToList());
			}
			return splitter.ResultObjects;
		}	


		/// <summary>
		/// Search for multiple objects.
		/// </summary>
		public IEnumerable<TMFilesResult> ForObjects<TConnectorIdentity, TConnectorResult, TMFilesResult>(
			CallContext ctx,
			string externalRepository,
			IReadOnlyCollection<TConnectorIdentity> objects,
			OperationPreconditions requiredChecks,
			LocationRequired locationRequired,
			OperationContextForEvents operationContext,
			Func<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler)
				where TConnectorIdentity : ObjectIdentity
				where TConnectorResult : class, IResponse
		{
			// If the connector don't give the information about the location of an object, the host needs to gather that information from
			//   the response itself.
			var resultProcessor = new ObjectDataResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult>(locationRequired);
			return ForSystem(ctx, externalRepository, null, DenyUserInteraction.No, context => this.ProcessObjectsOfSystem(
				ctx,
				context,
				operationContext,
				resultProcessor,
				objects,
				requiredChecks,
				unorderedHandler,
				orderedHandler,
				ErrorHelper.OnError.ContinueWithNotFound
				)
			);
		}

		/// <summary>
		/// Search for multiple objects that will not throw an error if the object no longer exists.
		/// </summary>
		public IEnumerable<TConvertedResult> ForObjectsWithErrors<TConnectorIdentity, TConnectorResult, TConvertedResult>(
			CallContext ctx,
			OperationContextForEvents operationContext,
			string externalRepository,
			IReadOnlyCollection<TConnectorIdentity> objects,
			OperationPreconditions requiredChecks,
			LocationRequired locationRequired,
			Func<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TConvertedResult>> orderedHandler)
				where TConnectorIdentity : ObjectIdentity
				where TConnectorResult : class, IResponse
				where TConvertedResult : IResponse
		{
			var resultProcessor = new ObjectDataResultProcessor<TConnectorIdentity, TConnectorResult, TConvertedResult>(locationRequired);
			return ForSystem(ctx, externalRepository, null, DenyUserInteraction.No, context => this.ProcessObjectsOfSystem(
				ctx,
				context,
				operationContext,
				resultProcessor,
				objects,
				requiredChecks,
				unorderedHandler,
				orderedHandler,
				ErrorHelper.OnError.Continue
				)
			);
		}
		/// <summary>
		/// This method can be used to query multiple objects identified by <see cref="ObjID"/> without having to pre-group
		/// or check for the connections.
		/// </summary>
		/// <param name="objIDs">All object identifiers known locally to use by CyviRel server.</param>
		/// <param name="denyUserInteraction">Used in intiial data fetch from M-Files server.</param>
		/// <param name="errorHandler">Defines an error result for a given connection when that connection throws an exception.</param>
		public IEnumerable<TMFilesResult> ForObjectIdentifiersBySystem<TMFilesId, TConnectorIdentity, TConnectorResult, TMFilesResult>(
			CallContext ctx,
			IEnumerable<TMFilesId> objIDs,
			OperationPreconditions requiredChecks,
			LocationRequired locationRequired,
			DenyUserInteraction denyUserInteraction,
			OperationContextForEvents operationContext,
			Func<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler,
			Func<IEnumerable<TMFilesId>, IEnumerable<TMFilesResult>> errorHandler = null)// Optional. If set, it defines the result if error occurs instead of raising error.
				where TMFilesId : CyviRel.Common.Types.ObjID
				where TConnectorIdentity : ObjectIdentity
				where TConnectorResult : class, IResponse
		{
			var splitter = new SystemObjectSplitter<TMFilesId, TMFilesResult>(this.objectTracker);
			splitter.SetTargets(objIDs.ToList());

			this.ProcessObjects(
				ctx,
				operationContext,
				locationRequired,
				denyUserInteraction,
				unorderedHandler,
				orderedHandler,
				splitter,
				requiredChecks,
				errorHandler
			);

			return splitter.ResultObjects;
		}

		/// <summary>
		/// No return variant of <seealso cref="ForObjectIdentifiersBySystem"/>
		/// </summary>
		public void ForObjectIdentifiersBySystemNoReturn<TMFilesId, TConnectorIdentity>(
			CallContext ctx,
			IEnumerable<TMFilesId> objIDs,
			OperationPreconditions requiredChecks,
			Action<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext> handler)
				where TMFilesId : CyviRel.Common.Types.ObjID
				where TConnectorIdentity : ObjectIdentity
		{
			var splitter = new SystemObjectSplitter<TMFilesId, bool>(this.objectTracker);
			splitter.SetTargets(objIDs.ToList());

			this.ProcessObjectsNoReturn(ctx, handler, splitter, requiredChecks);
		}

		/// <summary>
		/// A variant similar to <see cref="ForObjectIdentifiersBySystem"/> but for messages that are allowed to be received
		/// through connections in unordered fashion.
		/// </summary>
		public IEnumerable<TResult> ForObjectsBySystemUnordered<TId, TResult>(
			CallContext ctx,
			IEnumerable<TId> objIDs,
			OperationPreconditions requiredChecks,
			OperationContextForEvents operationContext,
			Func<IEnumerable<TId>, RepositoryConnectorContext, ObjectOperationResult> handler,
			Func<ObjectOperationResult, RepositoryConnectorContext, IEnumerable<TResult>> conversionHandler)
				where TId : CyviRel.Common.Types.ObjID, new()
		{
			var splitter = new SystemObjectSplitter<TId, TResult>(this.objectTracker);
			splitter.SetTargets(objIDs.ToList());

			// We reuse the ordered result collection for both ordered and unordered results here.
			splitter.ResultObjects.Clear();

			this.ProcessObjectsUnordered(ctx, requiredChecks, operationContext, handler, conversionHandler, splitter);

			return splitter.ResultObjects;
		}

		/// <summary>
		/// Version of <see cref="ForObjectIdentifiersBySystem"/> but for folders. This is currently only used internally.
		/// </summary>
		public IEnumerable<TMFilesResult> ForFolderIdentifiersBySystem<TMFilesResult>(
			CallContext ctx,
			IEnumerable<CyviRel.Common.Types.ExternalRepositoryID> ids,
			OperationContextForEvents operationContext,
			Func<IReadOnlyCollection<FolderIdentity>, RepositoryConnectorContext, IEnumerable<FolderDataResponse>> unorderedHandler,
			Func<IEnumerable<FolderDataResponse>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler)
		{
			var splitter = new SystemFolderSplitter<TMFilesResult>();
			splitter.SetTargets(ids.ToList());

			this.ProcessFolders(ctx, operationContext, unorderedHandler, orderedHandler, splitter);

			return splitter.ResultObjects;
		}

		/// <summary>
		/// Return snapshot of current session configuration.
		/// </summary>
		public CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache.SessionCacheProbe ProbeSessionCache()
		{
			return new CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.SessionCache.SessionCacheProbe(this.repositorySessions);
		}

		#region Private methods

		private void ProcessObjects<TMFilesId, TConnectorIdentity, TConnectorResult, TMFilesResult>(
			CallContext ctx,
			OperationContextForEvents operationContext,
			LocationRequired locationRequired,
			DenyUserInteraction denyUserInteraction,
			Func<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler,
			SystemObjectSplitter<TMFilesId, TMFilesResult> systemSplitter,
			OperationPreconditions requiredChecks,
			Func<IEnumerable<TMFilesId>, IEnumerable<TMFilesResult>> errorHandler)
				where TConnectorIdentity : ObjectIdentity
				where TConnectorResult : class, IResponse
				where TMFilesId : CyviRel.Common.Types.ObjID
		{
			foreach (var objsOfSystem in systemSplitter.TargetIdentities)
			{
				try
				{
					var resultProcessor = new ObjectDataResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult>(locationRequired);
					var cyvirelObjects = this.ForSystem(ctx, objsOfSystem.Key, null, denyUserInteraction, context => this.ProcessObjectsOfSystem(
						ctx,
						context,
						operationContext,
						resultProcessor,
						objsOfSystem.Value.Select(o => o.ToIdentity()).Cast<TConnectorIdentity>().ToList(),
						requiredChecks,
						unorderedHandler,
						orderedHandler,
						ErrorHelper.OnError.ContinueWithNotFound
						).Zip(
							objsOfSystem.Value,
							(cyvirelResult, cyvirelId) => Tuple.Create(cyvirelId, cyvirelResult)
						).ToList()
					);
					systemSplitter.MergeToResults(objsOfSystem.Key, cyvirelObjects);
				}
				catch (Exception exc)
				{
					// If some error handler was defined, generate results and add to the final result. If not, raise as error.
					if (!this.TryProcessErrorsOfConnection(
							systemSplitter,
							objsOfSystem,
							errorHandler
						))
					{
						this.RaiseOperationFailedEvent(objsOfSystem.Key, exc);
						throw;
					}
				}
			}
		}

		/// <summary>
		/// No-return version of <see cref="ProcessObjects"/>
		/// </summary>
		private void ProcessObjectsNoReturn<TMFilesId, TConnectorIdentity>(
			CallContext ctx,
			Action<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext> handler,
			SystemObjectSplitter<TMFilesId, bool> systemSplitter,
			OperationPreconditions requiredChecks)
				where TConnectorIdentity : ObjectIdentity
				where TMFilesId : CyviRel.Common.Types.ObjID
		{
			foreach (var objsOfSystem in systemSplitter.TargetIdentities)
			{
				ForSystem(ctx, objsOfSystem.Key, null, DenyUserInteraction.No, context =>
				{
					this.ProcessObjectsOfSystemNoReturn(
						ctx,
						context,
						objsOfSystem.Value.Select(o => o.ToIdentity()).Cast<TConnectorIdentity>().ToList(),
						requiredChecks,
						handler
					);
					return true;
				});
			}
		}

		private void ProcessFolders<TMFilesResult>(
			CallContext ctx,
			OperationContextForEvents operationContext,
			Func<IReadOnlyCollection<FolderIdentity>, RepositoryConnectorContext, IEnumerable<FolderDataResponse>> unorderedHandler,
			Func<IEnumerable<FolderDataResponse>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler,
			SystemFolderSplitter<TMFilesResult> systemSplitter)
		{
			foreach (var foldersOfSystem in systemSplitter.TargetIdentities)
			{
				var folderProcessor = new FolderResultProcessor<TMFilesResult>();
				var cyvirelObjects = this.ForSystem(ctx, foldersOfSystem.Key, null, DenyUserInteraction.No, context =>
				{
					var ids = foldersOfSystem.Value.Select(o => o.ToFolderIdentity()).ToList();
					return this.ProcessFoldersOfSystem(
						ctx,
						context,
						operationContext,
						foldersOfSystem.Key,
						folderProcessor,
						ids,
						unorderedHandler,
						orderedHandler
						).Zip(
							foldersOfSystem.Value,
							(cyvirelResult, cyvirelId) => Tuple.Create(cyvirelId, cyvirelResult)
						).ToList();

				});
				systemSplitter.MergeToResults(cyvirelObjects);
			}
		}

		/// <summary>
		/// Internal method used by <see cref="ForObjectsBySystemUnordered"/>
		/// </summary>
		private void ProcessObjectsUnordered<TMFilesId, TResult>
			(CallContext ctx,
			OperationPreconditions requiredChecks,
			OperationContextForEvents operationContext,
			Func<IEnumerable<TMFilesId>, RepositoryConnectorContext, ObjectOperationResult> handler,
			Func<ObjectOperationResult, RepositoryConnectorContext, IEnumerable<TResult>> conversionHandler,
			SystemObjectSplitter<TMFilesId, TResult> systemSplitter)
				where TMFilesId : CyviRel.Common.Types.ObjID
		{
			foreach (var objsOfSystem in systemSplitter.TargetIdentities)
			{
				var unorderedData = this.ProcessObjectsOfSystemUnordered(
					ctx,
					objsOfSystem.Key,
					objsOfSystem.Value.Select(i => i).ToList(),
					operationContext,
					handler,
					conversionHandler,
					requiredChecks
				).ToList();

				systemSplitter.AppendToUnorderedResults(objsOfSystem.Key, unorderedData);
			}
		}

		private List<TMFilesResult> ProcessObjectsOfSystem<TConnectorIdentity, TConnectorResult, TMFilesResult>(
			CallContext ctx,
			RepositoryConnectorContext context,
			OperationContextForEvents operationContext,
			IResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult> resultProcessor,
			IReadOnlyCollection<TConnectorIdentity> objects,
			OperationPreconditions requiredChecks,
			Func<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext, IEnumerable<TConnectorResult>> unorderedHandler,
			Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler,
			ErrorHelper.OnError onError
			)
				where TConnectorIdentity : ObjectIdentity
				where TConnectorResult : class, IResponse
		{
			resultProcessor.SetContext(context);

			// Perform precondition checks
			EnsureObjectRequestPreconditionsMet(ctx, objects, requiredChecks, context);

			var unorderedResults = unorderedHandler(objects, context);
			var unorderedByIdentity = unorderedResults.ToDictionary(item => item.RequestedIdentity);
			var orderedFileData = objects.Select(inputId =>
			{
				if (unorderedByIdentity.TryGetValue(inputId, out TConnectorResult result))
				{
					return result;
				}
				throw new Exception(string.Format(ErrorStrings.NoResultForObject, inputId.Id, inputId.Type));
			});

			resultProcessor.AddRange(orderedFileData);

			// Raise object events.
			var affectedObjects = new ConnectorOperationResultForEvents<TConnectorResult>(operationContext, resultProcessor.Results);
			this.RaiseObjectEvents(context, affectedObjects);

			// Process errors
			resultProcessor.ThrowIfFailed(onError);

			return resultProcessor.Convert(orderedHandler).ToList();
		}

		private void ProcessObjectsOfSystemNoReturn<TConnectorIdentity>(
			CallContext ctx,
			RepositoryConnectorContext context,
			IReadOnlyCollection<TConnectorIdentity> objects,
			OperationPreconditions requiredChecks,
			Action<IReadOnlyCollection<TConnectorIdentity>, RepositoryConnectorContext> handler)
				where TConnectorIdentity : ObjectIdentity
		{
			// Perform precondition checks
			EnsureObjectRequestPreconditionsMet(ctx, objects, requiredChecks, context);

			handler(objects, context);
		}

		// This method is different from ProcessObjectsOfSystem()
		// Folders do not contain the hexadecimal (e.g. 0 to F) prefix for object type.
		// We do type and object type mapping with different methods.
		private List<TMFilesResult> ProcessFoldersOfSystem<TMFilesResult>(
			CallContext ctx,
			RepositoryConnectorContext context,
			OperationContextForEvents operationContext,
			string externalRepository,
			FolderResultProcessor<TMFilesResult> folderProcessor,
			IReadOnlyCollection<FolderIdentity> folders,
			Func<IReadOnlyCollection<FolderIdentity>, RepositoryConnectorContext, IEnumerable<FolderDataResponse>> unorderedHandler,
			Func<IEnumerable<FolderDataResponse>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> orderedHandler
			)
		{
			folderProcessor.SetContext(context);
			var unorderedResults = unorderedHandler(folders.Distinct().ToList(), context);
			var unorderedByIdentity = unorderedResults.ToDictionary(item => item.RequestedIdentity);
			folderProcessor.AddRange(folders.Select(id =>
			{
				if (unorderedByIdentity.TryGetValue(id, out FolderDataResponse result))
				{
					return result;
				}
				throw new ArgumentException();
			}));

			// Raise object event.
			this.RaiseObjectEvents(context, new ConnectorOperationResultForEvents<ObjectVersionDataResponse>(operationContext, folderProcessor.Objects));
			folderProcessor.ThrowIfFailed(ErrorHelper.OnError.AlwaysThrow);
			return folderProcessor.Convert(orderedHandler).ToList();
		}

		private List<TResult> ProcessObjectsOfSystemUnordered<TId, TResult>(
			CallContext ctx,
			string externalRepository,
			IReadOnlyCollection<TId> objects,
			OperationContextForEvents operationContext,
			Func<IEnumerable<TId>, RepositoryConnectorContext, ObjectOperationResult> handler,
			Func<ObjectOperationResult, RepositoryConnectorContext, IEnumerable<TResult>> conversionHandler,
			OperationPreconditions requiredChecks)
				where TId : CyviRel.Common.Types.ObjID
		{
			return this.ForSystem(ctx, externalRepository, null, DenyUserInteraction.No, context =>
			{
				// Perform preconditions checks
				EnsureObjectRequestPreconditionsMet(ctx, objects.Select(o => o.ToIdentity()), requiredChecks, context);

				var handlerReturnVal = handler(objects, context);

				// Raise object events
				var affectedObjects = new ConnectorOperationResultForEvents<UpdatedObjectVersionDataResponse>(operationContext, handlerReturnVal.ObjectVersionData);
				this.RaiseObjectEvents(context, affectedObjects);

				return conversionHandler(handlerReturnVal, context).ToList();
			});
		}

		private bool TryProcessErrorsOfConnection<TMFilesIdentity, TMFilesResult>(SystemObjectSplitter<TMFilesIdentity, TMFilesResult> connectionSplitter, KeyValuePair<string, List<TMFilesIdentity>> objectsOfConnection, Func<IEnumerable<TMFilesIdentity>, IEnumerable<TMFilesResult>> errorHandlerCbn) where TMFilesIdentity : CyviRel.Common.Types.ObjID
		{
			if (errorHandlerCbn == null)
				return false;

			var errorResults = errorHandlerCbn(objectsOfConnection.Value);
			if (errorResults != null)
			{
				connectionSplitter.MergeToResults(objectsOfConnection.Key,
					errorResults.Zip(
						objectsOfConnection.Value,
						(cyvirelResult, cyvirelId) => Tuple.Create(cyvirelId, cyvirelResult)
					).ToList());
				return true;
			}
			return false;
		}

		private void RaiseObjectEvents<TResponse>(RepositoryConnectorContext context, IConnectorOperationResultForEvents<TResponse> operationContext) where TResponse : class, IResponse
		{
			if (this.objectEventDelegates.TryGetValue(
				operationContext.ResponseType,  // Key param
				out var objectEventDelegate     // outval
			))
			{
				objectEventDelegate(context, (IConnectorOperationResultForEvents<IResponse>)operationContext);
			}
			else
			{
				throw new InvalidOperationException($"Locating object event handler for type: {operationContext.ResponseType} failed.");
			}
		}
		private void RaiseOperationFailedEvent(string connectionId, Exception error)
		{
			// Raise operation failed event.
			this.host.Events.RaiseOperationFailedEvent(connectionId, error);
		}

		/// <summary>
		/// Auxilary function to make sure that given identity <paramref name="ids"/> fulfill given <paramref name="requiredChecks"/> and
		/// throw an error if they don't.
		/// </summary>
		private void EnsureObjectRequestPreconditionsMet(
			CallContext ctx,
			IEnumerable<ObjectIdentity> ids,
			OperationPreconditions requiredChecks,
			RepositoryConnectorContext context)
		{
			var directVersionIds = ids.Select(i => Latest.ObjectVersionIdentity(i));
			this.EnsureObjectRequestPreconditionsMet(ctx, directVersionIds, requiredChecks, context);
		}

		/// <summary>
		/// Auxilary function to make sure that given identity <paramref name="ids"/> fulfill given <paramref name="requiredChecks"/> and
		/// throw an error if they don't.
		/// </summary>
		private void EnsureObjectRequestPreconditionsMet(
			CallContext ctx,
			IEnumerable<ObjectVersionIdentity> ids,
			OperationPreconditions requiredChecks,
			RepositoryConnectorContext context)
		{
			// Auxilary helper methods
			var needToCheckAccess = AuthorizationHelper.NeedToEnsureAccess(ctx, requiredChecks.RequiredAccess, context);
			var needToCheckFilter = false;
			if (requiredChecks.CheckFiltering)
			{
				needToCheckFilter = context.ObjectFilter.NeedToEnsureFilterForObjects(ids);
			}

			if (!needToCheckAccess && !needToCheckFilter)
			{
				// No need to check access and no need to check filters.
				return;
			}

			var request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types, context.MappedDeclaration.Properties);
			if (needToCheckFilter)
			{
				// The access control callback of the connector might use access to the location of the object.
				request.SetObjectInfoRequest(RequestPartUsage.Required);
			}

			// Get data from the connector.
			// The responses are only read, all changes are ignored.
			var objectData = ObjectSourceHelper.GetObjectDataAndCheckAccess(ctx, ids, request, requiredChecks.RequiredAccess, context).ToList();

			// Raise an event
			this.RaiseObjectEvents(context, new ConnectorOperationResultForEvents<ObjectVersionDataResponse>(new OperationContextForEvents(ConnectorOperationForEvents.GetObjectData), objectData.Where(r => !r.Successful && r.Error.Type == ErrorType.FilteredOut).ToList()));

			// Throw additional errors (e.g. Access denied)
			ErrorHelper.ThrowIfFailed(objectData, requiredChecks.RequiredAccess, ErrorHelper.OnError.AlwaysThrow);
		}

		#endregion
	}
}
