/*
 * Groups the custom search mapping settings: an on/off flag plus two lists of entry nodes, one
 * keyed by object type and one by class. Only Enabled carries its own JSONPath; the lists have
 * none and rely on the [*] paths declared on each entry's members.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.CustomMappings.ByClass;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.CustomMappings.ByObjectType;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.CustomMappings
{
    [DataContract()]
    public class CustomMappingsNode
    {
        #region Enabled
        /// <summary>
        /// The default of bool? is null, so EmitDefaultValue = false omits only an unset flag and
        /// an explicit false is still written; DefaultValue = false belongs to the editor and
        /// leaves the property null on a new instance.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings_Enabled", DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.SearchPreferences.Enabled", JsonListMappingMode.NO_CHANGE)]
        public bool? Enabled { get; set; }
        #endregion Enabled
        #region By Object Type
        /// <summary>
        /// ByObjectType.ByObjectTypeNode names the namespace imported above, not this property,
        /// because type names are looked up among types and namespaces only. The list starts empty
        /// and its setter is private, so outside code adds entries instead of replacing the list.
        /// </summary>
        [DataMember(Name = "byObjectType", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings_ByObjectType")]
        public List<ByObjectType.ByObjectTypeNode> ByObjectType { get; private set; } = new List<ByObjectType.ByObjectTypeNode>();
        #endregion By Object Type
        #region By Class
        /// <summary>
        /// Order 3 writes byClass after enabled and byObjectType; an empty list is not a default
        /// value and is still emitted.
        /// </summary>
        [DataMember(Name = "byClass", EmitDefaultValue = false, Order = 3)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings_ByClass")]
        public List<ByClass.ByClassNode> ByClass { get; private set; } = new List<ByClass.ByClassNode>();
        #endregion By Class
    }

}
