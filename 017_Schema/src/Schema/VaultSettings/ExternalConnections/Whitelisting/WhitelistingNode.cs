/*
 * Holds the external-connection whitelist: an on/off switch and the list of providers, both under
 * MFServer.ExternalConnectionWhiteList in the ServerJson target.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting.Providers;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class WhitelistingNode
    {
        /// <summary>
        /// Nullable, so an unset switch is left out rather than written as false; the editor
        /// pre-fills false.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Enabled",
            DefaultValue = false
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Enabled")]
        public bool? Enabled { get; set; }

        /// <summary>
        /// Each ProvidersNode maps to one element of Providers[*]. On a new node the list is an
        /// empty object rather than null.
        /// </summary>
        [DataMember(Name = "providers", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting_Providers"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExternalConnectionWhiteList.Providers[*]")]
        public List<ProvidersNode> Providers { get; private set; } = new List<ProvidersNode>();
    }
}
