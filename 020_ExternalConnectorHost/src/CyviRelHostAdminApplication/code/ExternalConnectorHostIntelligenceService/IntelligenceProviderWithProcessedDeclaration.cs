/*
 * Bundles a provider instance id, the owning application's info and remote handles to the
 * intelligence service and provider, together with a processed form of the service's declaration.
 * The constructor creates that processed declaration empty; Populate fills it against the vault
 * and then computes FullNameAndId, which stays null until then.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.IntelligenceServices;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    public sealed class IntelligenceProviderWithProcessedDeclaration
    {
        public IntelligenceProviderWithProcessedDeclaration(string providerInstanceId, VaultApplicationInfo appInfo, RemoteRef<IIntelligenceService> serviceHandle, RemoteRef<IIntelligenceProvider> providerHandle)
        {
            this.InstanceId = providerInstanceId;
            this.ApplicationInfo = appInfo;
            this.Service = serviceHandle;
            this.Provider = providerHandle;
            this.ProcessedDeclaration = new IntelligenceServiceProcessedDeclaration();
        }

        public string InstanceId { get; }
        public VaultApplicationInfo ApplicationInfo { get; }
        public RemoteRef<IIntelligenceService> Service { get; }
        public RemoteRef<IIntelligenceProvider> Provider { get; }
        public IntelligenceServiceProcessedDeclaration ProcessedDeclaration { get; }
        public string FullNameAndId { get; private set; }

        public void Populate(IServerVaultDataAccess serverVaultDataAccess, IntelligenceServiceDeclaration declaration)
        {
            ProcessedDeclaration.Populate(serverVaultDataAccess, declaration);
            PopulateFullName();
        }

        private void PopulateFullName()
        {
            var appName = this.ApplicationInfo.Name;
            var serviceName = this.Service?.Target?.Name ?? "";

            var appandServiceName = "";
            // A name shared by application and service appears once, e.g. app "Tagger", service
            // "Tagger", id "7" gives "Tagger (7)"; different names give "App: Svc (7)", and a
            // missing service target counts as an empty service name.
            if (appName != serviceName)
            {
                appandServiceName = appName + ": " + serviceName;
            }
            else
            {
                appandServiceName = serviceName ?? "";
            }

            this.FullNameAndId = appandServiceName + " (" + this.InstanceId + ")";
        }
    }

}
