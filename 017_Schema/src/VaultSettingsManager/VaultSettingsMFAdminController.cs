/*
 * Configures an extension-method admin configuration manager for a vault and adds a vault settings
 * domain node as a root node.
 */
using MFiles.VAF.Configuration.AdminConfigurations;
using MFilesAPI;

namespace CyviRel.VaultSettingsManager
{
    public class VaultSettingsMFAdminController : ExtensionMethodAdminConfigurationManager
    {
        public VaultSettingsMFAdminController(Vault vault, string extensionMethod, bool allowWriteOnRead) : base(vault, null, "M-Files.Internal", extensionMethod)
        {
            // The allowWriteOnRead flag goes to the node unchanged; the controller does not use
            // it.
            this.RootNodes.Add(new VaultSettingsDomainNode(vault, allowWriteOnRead));
        }
    }
}
