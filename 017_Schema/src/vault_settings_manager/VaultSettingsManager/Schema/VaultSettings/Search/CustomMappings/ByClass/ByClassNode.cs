/*
 * Describes one by-class entry of the custom search mappings, pairing a vault class in Key with a
 * property definition in Val and carrying a hidden ArrayElementGuid. Each member is bound by a
 * JSONPath to the elements of SearchPreferences.Class in the ServerJson document, where [*]
 * matches every element of that array.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.CustomMappings.ByClass
{
    [DataContract()]
    [JsonConfEditor(NameMember = "key")]
    public class ByClassNode
    {
        #region Key
        /// <summary>
        /// Order 1 writes key ahead of val and arrayElementGuid, which both use Order 99;
        /// EmitDefaultValue = false drops key while it is null.
        /// </summary>
        [DataMember(Name = "key", EmitDefaultValue = false, Order = 1)]
        [MFClass]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings_ByClass_Key")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.SearchPreferences.Class[*].Key", JsonListMappingMode.NO_CHANGE)]
        public MFIdentifier Key { get; set; }
        #endregion Key
        #region Val
        [DataMember(Name = "val", EmitDefaultValue = false, Order = 99)]
        [MFPropertyDef]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_CustomMappings_ByClass_Val")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.SearchPreferences.Class[*].Val", JsonListMappingMode.NO_CHANGE)]
        public MFIdentifier Val { get; set; }
        #endregion Val
        #region ArrayElementGuid
        /// <summary>
        /// Every instance built with new gets its own fresh GUID string, 36 characters in
        /// hyphenated form; the editor keeps it hidden and required, and ArrayElementGuidMapper
        /// handles it for ServerJson.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.SearchPreferences.Class[*].ArrayElementGuid", JsonListMappingMode.NO_CHANGE)]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
        #endregion ArrayElementGuid
    }
}
