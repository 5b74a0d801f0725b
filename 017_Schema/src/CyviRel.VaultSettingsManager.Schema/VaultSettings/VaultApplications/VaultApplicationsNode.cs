/*
 * Holds the two vault application switches of the vault settings editor, each mapped through
 * JsonMapping to a key under $.MFServer in the server JSON section.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.VaultApplications
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using MFiles.VAF.Configuration.JsonMapping;
    using MFiles.VAF.Configuration;
    using CyviRel.VaultSettingsManager.Resources;
    using CyviRel.VaultSettingsManager.Schema.Contexts;

    [DataContract]
    public class VaultApplicationsNode
    {
        /// <summary>
        /// Both members share Order 99 and default to true in the editor, while the properties
        /// themselves start null.
        /// </summary>
        [DataMember(Name = "allowExtensionApplications", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "VaultApplications_AllowExtensionApplications", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.AllowExtensionApplications")]
        public bool? AllowExtensionApplications { get; set; }

        /// <summary>
        /// The mapped key MFAppPlatform_enable-managed-object-bridge contains hyphens and differs
        /// from the property name. The path, not the name, decides which server key this member
        /// maps to.
        /// </summary>
        [DataMember(Name = "enableManagedObjectBridge", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "VaultApplications_EnableManagedObjectBridge", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.MFAppPlatform_enable-managed-object-bridge")]
        public bool? EnableManagedObjectBridge { get; set; }
    }
}
