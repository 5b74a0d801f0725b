using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.ApplicationServiceHosts;
using CyviRel.ExternalConnectorHost.GroundLink.CloudAgent;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalObjectTypes;
using System;
using System.Collections.Generic;
using System.Threading;
using CYVIREL = MFilesAPI;

namespace CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting
{
    public sealed class ExternalObjectTypeHost : MarshalByRefObject, IServiceHost, IDisposable
    {
        public IServerVaultDataAccess ServerVaultDataAccess => ApplicationHost.ServerVaultDataAccess;
        private CancellationTokenSource stop;
        internal CancellationToken StopToken => this.stop.Token;

        /// <summary>
        /// The host app domain.
        /// </summary>
        public ApplicationHost ApplicationHost { get; private set; }

        private Dictionary<Guid, ExternalObjectTypePlugin> plugins = new Dictionary<Guid, ExternalObjectTypePlugin>();

        /// <summary>
        /// Creates the external object host.
        /// The host is created in this app domain and services are loaded also to this adoomain.
        /// </summary>
        /// <param name="applicationHost">The parent host.</param>
        public ExternalObjectTypeHost(ApplicationHost applicationHost)
        {
            ApplicationHost = applicationHost;
        }

        /// <summary>
        /// Starts the services.
        /// </summary>
        /// <param name="adminVault">A vault with administrator privileges.</param>
        /// <param name="nativeConverter">The converter to use.</param>
        /// <param name="domainMap">The domain map.</param>
        /// <param name="factoryServices">The services that are instantiated.</param>
        public void Start(CYVIREL.Vault adminVault, INativeConverter nativeConverter, IRemoteDomainMap domainMap, IEnumerable<Tuple<VaultApplicationInfo, RemoteRef<IService>>> factoryServices)
        {
            if (this.stop != null) this.stop.Dispose();
            this.stop = new CancellationTokenSource();

            
            // iterate through services
            foreach(var service in factoryServices)
            {

                // check if service is of right kind
                // check if we have one of our external types
                var eotsvr = service.Item2.Target as IExternalObjectTypeService;
                if (eotsvr is null)
                {
                    continue;
                }


                // Check whether the service is hosted through GroundLink.
                var target = service.Item2.Target as IGroundLinkService;
                Guid plugin_guid;
                Guid? servicetarget = target?.ServiceInfo?.RemoteGuid;  // use the ground link guid if it exists, otherwise taking the host guid
                if(servicetarget == null)
                {
                    plugin_guid = eotsvr.Guid;
                } else
                {
                    plugin_guid = servicetarget.GetValueOrDefault();
                }

                var plugin = new ExternalObjectTypePlugin(service.Item1, eotsvr);
                plugins.Add(plugin_guid, plugin);

            }
        }

        /// <summary>
        /// Opens a new external connection in the app domain.
        /// </summary>
        /// <param name="guid">The <see cref="Guid"/> of the client.</param>
        /// <param name="connectionString">The connections string to search for.</param>
        /// <returns>A remote reference to the connection.</returns>
        public ExternalObjectTypeConnection OpenExternalConnection(Guid guid, string connectionString)
        {
            ConnectionStringHelper.Split(connectionString, out string guidString, out string connString);
            var plugin_guid = Guid.Parse(guidString);

            if(!plugins.ContainsKey(plugin_guid))
            {
                throw new Exception($"The requested plugin ({plugin_guid}) is not available.");
            }

            var context = new OperationContext
            {
                TransactionVault = ApplicationHost.ServerVaultDataAccess.Vault
            };
            var connection = plugins[plugin_guid].GetExternalConnection(context, connString);
            return connection;
        }

        /// <summary>
        /// Starts stopping the comopnents.
        /// </summary>
        public void PrepareToStop()
        {
            this.stop.Cancel();
        }

        /// <summary>
        /// Stops services and removes the named values.
        /// </summary>
        /// <param name="permanentVault">The permanent vault to remove the namedvalues.</param>
        public void Stop(CYVIREL.Vault permanentVault)
        {
            this.stop.Cancel();
            var namedValueName = "M-Files.Configuration.ConnectorDomains";
            var namedValues = permanentVault.NamedValueStorageOperations.GetNamedValues(MFilesAPI.MFNamedValueType.MFConfigurationValue, namedValueName);
            permanentVault.NamedValueStorageOperations.RemoveNamedValues(MFilesAPI.MFNamedValueType.MFConfigurationValue, namedValueName, namedValues.Names);
        }

        /// <summary>
        /// Invalidates existing connections on known services.
        /// </summary>
        /// <param name="operationContext">The operation coontext.</param>
        /// <param name="serviceCbn">The service extension.</param>
        /// <param name="applicationContextCbn">The application context</param>
        /// <param name="applicationGuid">The application's guid.</param>
        /// <param name="recreate">Re-create the connections.</param>
        public void InvalidateConnections(IOperationContext operationContext, IExternalObjectTypeService serviceCbn, IApplicationContext applicationContextCbn, Guid applicationGuid, bool recreate)
        {
            if (!recreate)
            {
                foreach (var plugin in this.plugins)
                {
                    plugin.Value.Dispose();
                }
                this.plugins.Clear();
            }
        }

        #region Dispose handling.
        private bool disposedValue = false;
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Dispose managed state (managed objects).
                    this.stop.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
