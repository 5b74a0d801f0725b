/*
 * Describes one whitelisted external-connection provider, mapped onto
 * MFServer.ExternalConnectionWhiteList.Providers[*] in the ServerJson target and named in the
 * editor by its name member. Two string lists hold attribute names, and a list of SettingsNode
 * entries holds allowed configuration values, each mapping into this provider's own element. The
 * hidden ArrayElementGuid identifies the provider element, as the same member does in SettingsNode
 * one level down.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting.Providers
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting.Providers.Settings;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    [JsonConfEditor(
        NameMember = "name"
    )]
    public class ProvidersNode
    {
        /// <summary>
        /// Order 1 serializes the name before all other members, which share Order 99.
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_Name"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].Name")]
        public string Name { get; set; }

        /// <summary>
        /// The trailing [*] in the path addresses each string in the list as one array element.
        /// </summary>
        [DataMember(Name = "additionalAttributeWhiteList", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AdditionalAttributeWhiteList[*]")]
        public List<String> AdditionalAttributeWhiteList { get; private set; } = new List<String>();

        /// <summary>
        /// Kept separate from the additional list above; both start empty and map to sibling arrays
        /// in the same provider element.
        /// </summary>
        [DataMember(Name = "attributeWhiteList", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_AttributeWhiteList"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AttributeWhiteList[*]")]
        public List<String> AttributeWhiteList { get; private set; } = new List<String>();

        /// <summary>
        /// The C# name differs from the target key: these entries are written to
        /// AllowedConfigurationValues, each with its own name, value list and GUID.
        /// </summary>
        [DataMember(Name = "settings", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers_Settings"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].AllowedConfigurationValues[*]")]
        public List<SettingsNode> Settings { get; private set; } = new List<SettingsNode>();

        /// <summary>
        /// A new GUID string per instance, hidden in the editor and cleared when the provider is
        /// copied.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), ("ServerJson"))]
        public String ArrayElementGuid { set; get; } = Guid.NewGuid()
                                        .ToString();

    }
}
