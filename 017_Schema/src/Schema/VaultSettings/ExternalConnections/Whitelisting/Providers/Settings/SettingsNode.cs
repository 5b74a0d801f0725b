/*
 * Describes one allowed configuration value of a whitelisted provider: a name and a list of
 * permitted strings, mapped into Providers[*].AllowedConfigurationValues[*] of the ServerJson
 * target. The editor names each entry by its name, and a hidden GUID tells entries apart.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting.Providers.Settings
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    [JsonConfEditor(
        NameMember = "name"
    )]
    public class SettingsNode
    {
        /// <summary>
        /// Written first (Order 1); it becomes the Name of the matching AllowedConfigurationValues
        /// element.
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_Settings_Name"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AllowedConfigurationValues[*].Name")]
        public string Name { get; set; }

        /// <summary>
        /// Several strings may be allowed for one name. The list starts empty and, with a private
        /// setter, is changed in place.
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_Settings_Value"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AllowedConfigurationValues[*].Value")]
        public List<String> Value { get; private set; } = new List<String>();

        /// <summary>
        /// Fresh per instance and cleared on copy, like the provider's own identifier.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AllowedConfigurationValues[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), ("ServerJson"))]
        public String ArrayElementGuid { set; get; } = Guid.NewGuid()
                                        .ToString();

    }
}
