using CyviRel.Extensibility.Applications;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.Common;
using MFilesAPI;
using System;
using System.Linq;
using CyviRel.Extensibility.GroundLink;
using CyviRel.ExternalConnectorHost.ApplicationHosting;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    /// <summary>
    /// Used to explicitly create and initialize application instances - to be used in multi-server process mode for initializing remote instances.
    /// </summary>
    public class GroundApplicationFactory
    {
        /// <summary>
        /// Full path to the plugin assembly.
        /// </summary>
        private readonly string assemblyPath;
        /// <summary>
        /// Class name of the application implementation to be loaded from the specified plugin assembly.
        /// </summary>
        private readonly string className;
        /// <summary>
        /// Initializes a new generic application factory for instantiating <see cref="ApplicationBase"/> descendants.
        /// </summary>
        /// <param name="appInfoAssemblyPath">Full path to the plugin assembly to be loaded.</param>
        /// <param name="appInfoApplicationClassName">Class name of the application implementation to be loaded from the specified plugin assembly.</param>
        public GroundApplicationFactory(string appInfoAssemblyPath, string appInfoApplicationClassName)
        {
            this.assemblyPath = appInfoAssemblyPath;
            this.className = appInfoApplicationClassName;
        }

        /// <summary>
        /// Explicitly instantiates and initializes an application instance with the local application configuration settings.
        /// </summary>
        /// <param name="operationContext">Operation context used for application instance initialization.</param>
        /// <param name="applicationContext">Local instance application context.</param>
        /// <param name="configurationVault">Configuration vault defining the unique application instance.</param>
        /// <returns>The instantiated application instance.</returns>
        public virtual ApplicationBase CreateAndInitializeApplication(IOperationContext operationContext, IApplicationContext applicationContext, Vault configurationVault = null)
        {
            var proxy = ApplicationBaseProxy.WrapAsNeeded(
                System.Reflection.Assembly.LoadFrom(assemblyPath)
                .CreateInstance(className));

            if (configurationVault != null && proxy is IAlternateVaultConfigurable)
            {
                (proxy as IAlternateVaultConfigurable).SetConfigurationVault(configurationVault);
            }

            proxy.Initialize(operationContext, applicationContext);

            return proxy;
        }

        /// <summary>
        /// Takes the application context of the local resources and passes them as a configuration to the remote application instance.
        /// </summary>
        /// <param name="appContext">Application context of the local application instance.</param>
        /// <param name="operationContext">Operation context to be passed to the remote application.</param>
        /// <param name="serverAccess">Outcome of login attempt to a M-Files Server.</param>
        /// <param name="remoteAppContext">The initiated application context for the remote application instance.</param>
        /// <returns>The ready remote application instance.</returns>
        public virtual ApplicationBase CreateAndInitializeRemoteApplication(
            IApplicationContext appContext,
            IOperationContext operationContext,
            CyviRel.Extensibility.Applications.IServerAccess serverAccess,
            out VaultApplicationInfo remoteAppContext)
        {
            remoteAppContext = new VaultApplicationInfo(
                appContext.Guid,
                appContext.Name,
                appContext.ApplicationInfo.Version,
                appContext.ApplicationInfo.Description,
                appContext.ApplicationInfo.Publisher,
                this.assemblyPath,
                this.className,
                appContext.Path,
                appContext.TempPath,
                appContext.LicenseCode);
            remoteAppContext.PermanentVault = operationContext.TransactionVault;
            remoteAppContext.ServerAccess = serverAccess;

            return CreateAndInitializeApplication(operationContext, remoteAppContext, appContext.PermanentVault);
        }
    }
}
