/*
 * Holds two lists of object types, one named for file-data search and one for metadata search,
 * each bound to its own array under $.MFServer.Metadata in ServerJson.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.ExcludedObjectTypes
{
    [DataContract()]
    public class ExcludedObjectTypesNode
    {
        /// <summary>
        /// AllowEmpty = true lets an element of this list hold no object type. Both lists start
        /// empty and cannot be replaced from outside the class, and because both use Order 99 their
        /// relative order comes from the serializer's tie rule.
        /// </summary>
        [DataMember(Name = "excludedObjectTypesInEntireFileDataSearch", EmitDefaultValue = false, Order = 99)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ExcludedObjectTypesInEntireFileDataSearch", JsonListMappingMode.NO_CHANGE)]
        public List<MFIdentifier> ExcludedObjectTypesInEntireFileDataSearch { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// Same shape as the list above; only the data member name, resource prefix and JSONPath
        /// differ.
        /// </summary>
        [DataMember(Name = "excludedObjectTypesInEntireMetadataSearch", EmitDefaultValue = false, Order = 99)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ExcludedObjectTypesInEntireMetadataSearch", JsonListMappingMode.NO_CHANGE)]
        public List<MFIdentifier> ExcludedObjectTypesInEntireMetadataSearch { get; private set; } = new List<MFIdentifier>();
    }
}
