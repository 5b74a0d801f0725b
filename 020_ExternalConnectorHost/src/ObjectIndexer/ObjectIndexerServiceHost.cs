/*
 * Exposes the object indexers of hosted vault applications through a COM interface. Start collects
 * each application service that implements IObjectIndexerService, paired with its application
 * context. GetObjectIndexerConfigurations flattens every indexer of every collected service into
 * AuxObjectIndexerSettings, each keyed by a composite id. IndexObjects and IndexDestroyedObjects
 * take that id, scan the same list to find the matching indexer, and forward the call to it. The
 * scans run under the application host's read lock, and until Start has run the list is empty, so
 * every id lookup throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CyviRel.Extensibility.ObjectIndexer;
using MFilesAPI;
using MFiles.VAF.Configuration;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Applications;
using CyviRel.Common.Types;
using System.Diagnostics.CodeAnalysis;
using CyviRel.Internal.ComInterface;

namespace CyviRel.ExternalConnectorHost.ApplicationServiceHosts
{
	/// <summary>
	/// A hosted object indexer
	/// </summary>
	[ComInterface(Name = "IMFIndexerServiceHost", Guid = "UUID_STRING_IMFIndexerServiceHost")]
	[SuppressMessage("Microsoft.Usage", "CA2243:AttributeStringLiteralsShouldParseCorrectly", Justification = "The given string is a valid value for the Guid field of ComInterface.")]
	public sealed class ObjectIndexerServiceHost : IServiceHost, IDisposable
	{
		/// <summary>
		/// Builds the composite id from the application GUID in "N" format (32 hex digits, no
		/// hyphens), then a hyphen, then the indexer's own id; for an indexer "docs" the result is
		/// 32 hex digits followed by "-docs". The ids handed out by GetObjectIndexerConfigurations
		/// and the ids matched in the lookups both come from here, so they stay in step.
		/// </summary>
		internal static string GetCyviRelIndexerId(Guid applicationGuid, string indexerIdPublic)
		{
			return $"{applicationGuid.ToString("N")}-{indexerIdPublic}";
		}

		/// <summary>
		/// Holds one entry for each service handle whose target is an object indexer service; it is
		/// filled only by Start and read under the application lock.
		/// </summary>
		private List<Tuple<IApplicationContext, RemoteRef<IObjectIndexerService>>> services = 
			new List<Tuple<IApplicationContext, RemoteRef<IObjectIndexerService>>>();

		private ApplicationHost applicationHost;
		private IServerVaultDataAccess serverVaultDataAccess;

		/// <summary>
		/// Constructor
		/// </summary>
		public ObjectIndexerServiceHost(ApplicationHost applicationHost)
		{
			this.applicationHost = applicationHost;
		}

		/// <inheritdoc />
		public void Start(IServerVaultDataAccess serverVaultDataAccess, IEnumerable<Tuple<VaultApplicationInfo, RemoteRef<IService>>> serviceHandles)
		{
			this.serverVaultDataAccess = serverVaultDataAccess;

			foreach (var serviceHandle in serviceHandles)
			{
				// The "as" cast yields null for services that are not indexer services, and those
				// are skipped.
				var objectIndexerService = serviceHandle.Item2.Target as IObjectIndexerService;

				if (objectIndexerService != null)
				{
					// The explicit cast requires the VaultApplicationInfo to implement
					// IApplicationContext, otherwise an InvalidCastException is thrown.
					services.Add(Tuple.Create(
						(IApplicationContext)serviceHandle.Item1, RemoteRef.Wrap(objectIndexerService)));
				}
			}
		}

		/// <summary>
		/// Get object indexer configurations.
		/// </summary>
		/// <returns>An array of configurations of object indexers.</returns>
		[ComInterfaceMember]
		public AuxObjectIndexerSettingsCollection GetObjectIndexerConfigurations()
		{
			var retval = new AuxObjectIndexerSettingsCollection();

			// Holds the read lock for the whole enumeration, as the two lookup helpers do.
			using (applicationHost.ApplicationLock.Read())
			{
				foreach (var service in services)
				{
					foreach (var indexer in service.Item2.Target.ObjectIndexers)
					{
						var config = indexer.Configuration;

						// Most settings are copied from the indexer's configuration, but three
						// obsolete ones are fixed whatever the configuration says:
						// ReindexAfterObjectsChanged is always true, while IndexCheckedOutObjects
						// and ReindexFileChangesOnly are always false.
						var host = new AuxObjectIndexerSettings
						{
							IndexerId = GetCyviRelIndexerId(service.Item1.Guid, indexer.Id),
							IndexDocumentVault = config.IndexDocumentVault,
							ExternalRepositoryPaths =
								ConvertToFolderCollection(config.ExternalRepositoryFolders),
							ExternalRepositoryPathsToExclude =
								ConvertToFolderCollection(config.ExternalRepositoryFoldersToExclude),
							ObjectTypeFilter = new CyviRel.Common.Types.IntegerCollection(config.ObjectTypeFilter),
							IndexObjectsWithNoFiles = config.IndexObjectsWithNoFiles,
							IndexUnmanagedObjects = config.IndexUnmanagedObjects,
							IndexManagedObjects = config.IndexManagedObjects,
#pragma warning disable CS0618 // Type or member is obsolete
							ReindexAfterObjectsChanged = true,
#pragma warning restore CS0618 // Type or member is obsolete
							ReindexAfterObjectDestroyed = config.ReindexAfterObjectDestroyed,
#pragma warning disable CS0618 // Type or member is obsolete
							IndexCheckedOutObjects = false,
#pragma warning restore CS0618 // Type or member is obsolete
							IndexAllVersions = config.IndexAllVersions,
#pragma warning disable CS0618 // Type or member is obsolete
							ReindexFileChangesOnly = false,
#pragma warning restore CS0618 // Type or member is obsolete
							RequiredFileExtensions = new WrappedStringCollection(config.RequiredFileExtensions),
							IgnoredFileExtensions = new WrappedStringCollection(config.IgnoredFileExtensions),
							QuickReindexIntervalInHours = config.QuickReindexIntervalInHours,
							FullReindexIntervalInHours = config.FullReindexIntervalInHours,
							MaxObjectsInBatch = config.MaxObjectsInBatch,
							RequireDbTransaction = config.RequireDatabaseTransaction
						};

						retval.Add(host);
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Index objects to the search engine.
		/// </summary>
		[ComInterfaceMember]
		public void IndexObjects(string objectIndexerIdToNotify, [ComInterfaceParameter(CliTypeName = "CMF_VaultConnectionInfo")]MFilesAPI.Vault vault, [ComInterfaceParameter(CliTypeName = "CMF_ObjectVersionExWP", IsArray = true, CliToManagedMethod = "ToManaged_OVPs( vault, ulObjectVersionWithProperties, parrObjectVersionWithProperties )")]ObjectVersionAndPropertiesOfMultipleObjects objectVersionWithProperties, bool useDbTransaction)
		{
			IOperationContext operationContext;
			// With a database transaction the context carries the caller's vault as
			// TransactionVault; otherwise the context has no vault.
			if (useDbTransaction)
			{
				operationContext = new OperationContext
				{
					TransactionVault = vault
				};
			}
			else
			{
				operationContext = new OperationContext();
			}

			try
			{
				// An unknown id makes GetIndexerById throw ArgumentException, which is handled by
				// the catch below like any indexer failure.
				GetIndexerById(objectIndexerIdToNotify).IndexObjects(operationContext, 
					objectVersionWithProperties);
			}
			catch (Exception ex)
			{
				// We need to catch any exception that occurs so that the original index request can be deemed 
				// a success (if no DB error)
				// For saving we can propagate the exception to the caller

				if (!useDbTransaction)
				{
					// Without a transaction the error is reported under the owning application's
					// name and then swallowed, so the call returns normally.
					// GetApplicationNameById repeats the scan, so for an unknown id it throws
					// ArgumentException again, and that exception escapes the catch block.
					applicationHost.ErrorReporter.ReportError(GetApplicationNameById(
						objectIndexerIdToNotify), ex);
				}
				else
				{
					// With a transaction the original exception is rethrown with its stack trace
					// and reaches the caller.
					throw;
				}	
			}
		}

		/// <summary>
		/// Notify about destroyed objects to the search engine.
		/// </summary>
		[ComInterfaceMember]
		public void IndexDestroyedObjects(string objectIndexerIdToNotify, [ComInterfaceParameter(CliTypeName = "CMF_VaultConnectionInfo")]MFilesAPI.Vault vault, [ComInterfaceParameter(CliTypeName = "CMF_ObjID", IsArray = true)]MFilesAPI.ObjIDs objectIds, bool useDbTransaction)
		{
			IOperationContext operationContext;
			if (useDbTransaction)
			{
				operationContext = new OperationContext
				{
					TransactionVault = vault
				};
			}
			else
			{
				operationContext = new OperationContext();
			}

			try
			{
				// Follows the same context choice and error handling as IndexObjects.
				GetIndexerById(objectIndexerIdToNotify).IndexDestroyedObjects(operationContext,
					objectIds);
			}
			catch (Exception ex)
			{
				// We need to catch any exception that occurs so that the original index request can be deemed 
				// a success (if no DB error)
				// For saving we can propagate the exception to the caller

				if (!useDbTransaction)
				{
					applicationHost.ErrorReporter.ReportError(GetApplicationNameById(objectIndexerIdToNotify), ex);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Scans every service and every indexer in order and returns the first indexer whose
		/// composite id matches, so the cost grows with the total number of indexers.
		/// </summary>
		private IObjectIndexer GetIndexerById(string indexerId)
		{
			using (applicationHost.ApplicationLock.Read())
			{
				foreach (var service in services)
				{
					foreach (var indexer in service.Item2.Target.ObjectIndexers)
					{
						if (GetCyviRelIndexerId(service.Item1.Guid, indexer.Id) == indexerId)
						{
							return indexer;
						}
					}
				}
			}
			throw new ArgumentException("Invalid indexer id");
		}

		/// <summary>
		/// Repeats the same scan as GetIndexerById but returns the name of the owning application
		/// context.
		/// </summary>
		private string GetApplicationNameById(string indexerId)
		{
			using (applicationHost.ApplicationLock.Read())
			{
				foreach (var service in services)
				{
					foreach (var indexer in service.Item2.Target.ObjectIndexers)
					{
						if (GetCyviRelIndexerId(service.Item1.Guid, indexer.Id) == indexerId)
						{
							return service.Item1.Name;
						}
					}
				}
			}
			throw new ArgumentException("Invalid indexer id");
		}

		/// <summary>
		/// Converts each folder into a Folder whose external repository id is made from the
		/// connection id and the folder id. An empty sequence yields an empty collection, and a
		/// null sequence throws in the foreach.
		/// </summary>
		private FolderCollection ConvertToFolderCollection(
			IEnumerable<FolderInExternalRepository> foldersInExternalRepository)
		{
			var retval = new FolderCollection();
			foreach (var folderInExternalRepository in foldersInExternalRepository)
			{
				var folder = new Folder();
				folder.SetExternalRepositoryID(new ExternalRepositoryID(
					folderInExternalRepository.RepositoryConnectionId.Id, 
					folderInExternalRepository.FolderId.Id));
				retval.Add(folder);
			}
			return retval;
		}

		#region // V2 API

		/// <summary>
		/// Prepares this instance to be stopped.
		/// </summary>
		public void PrepareToStop()
		{
		}

		/// <summary>
		/// Called when a Vault application should be stopped.
		/// </summary>
		/// <param name="permanentVault">Vault instance that can be used during the stop operation to e.g. store any state that should survive restarted.</param>
		public void Stop(MFilesAPI.Vault permanentVault)
		{
		}

		#endregion

		#region IDisposable Support
		/// <summary>
		/// Set by the first Dispose call so that later calls do nothing.
		/// </summary>
		private bool disposedValue = false; // To detect redundant calls

		/// <summary>
		/// Only sets the flag; no resources are released here.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				disposedValue = true;
			}
		}

		/// <inheritdoc />
		public void Dispose()
		{
			// This code added to correctly implement the disposable pattern.
			Dispose(true);
		}

		#endregion
	}
}
