using System;
using CyviRel.Extensibility.Applications;
using MFilesAPI;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    /// <summary>
    /// Management of staged configuration storage.
    /// </summary>
    public class StagedConfigurationManager
    {
        /// <summary>
        /// Accessor for determining the <see cref="IApplicationContext"/> associated with the local application.
        /// </summary>
        public IApplicationContext LocalAppContext { get; private set; }
        /// <summary>
        /// Vault acquired by the local application - intended for implementing a VAF custom application.
        /// </summary>
        public Vault PermanentVault { get { return LocalAppContext.PermanentVault; } }

        GroundLinkStatusInfo connectorInfo;

        /// <summary>
        /// Sets the local application context - in practice the configuration vault connection context.
        /// </summary>
        /// <param name="localAppContext">Application context of the local gateway application.</param>
        /// <param name="connectorInfo">Status information updated when the staged configuration changes.</param>
        public StagedConfigurationManager(IApplicationContext localAppContext, GroundLinkStatusInfo connectorInfo)
        {
            if (localAppContext == null)
                throw new ArgumentNullException("localAppContext");
            LocalAppContext = localAppContext;
            this.connectorInfo = connectorInfo;
        }

        /// <summary>
        /// Retrieves the current value of the staged configuration, if any.
        /// </summary>
        /// <param name="service">Service handling the (staged) configuration.</param>
        /// <param name="instance">Instance identifier.</param>
        /// <param name="configuration">Placeholder for the current content of staged configuration.</param>
        /// <returns>True if staged configuration exists.</returns>
        public bool GetStagedConfiguration(IService service, string instance, out string configuration)
        {
            var configStoragePolicy = new ConfigurationStorageInVault(MFNamedValueType.MFUserAccountSpecific);
            configStoragePolicy.ReadConfigurationData(
                PermanentVault,
                GetNamespace(service.Guid, instance),
                "staging",
                out configuration);

            return !string.IsNullOrEmpty(configuration);
        }

        /// <summary>
        /// Sets the value of the staged configuration for use during gateway asset re-initialization - which may also take place within some other application context.
        /// </summary>
        /// <param name="service">Service handling the configuration.</param>
        /// <param name="instance">Instance identifier.</param>
        /// <param name="configuration">Configuration content to be stored.</param>
        public void SetStagedConfiguration(IService service, string instance, string configuration)
        {
            var configStoragePolicy = new ConfigurationStorageInVault(MFNamedValueType.MFUserAccountSpecific);
            configStoragePolicy.SaveConfigurationData(
                PermanentVault,
                GetNamespace(service.Guid, instance),
                configuration,
                "staging");
            connectorInfo.SetConnection(instance, null, null, !string.IsNullOrEmpty(configuration));
        }

        private string GetNamespace(Guid serviceGuid, string instance)
        {
            return LocalAppContext.Guid.ToString("N") + "." + serviceGuid.ToString("N") + "." + instance;
        }
    }

}
