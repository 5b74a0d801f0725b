/*
 * Lists integer entries for property definitions and value lists, mapped to
 * $.MFServer.Metadata.PropertyDefs and $.MFServer.Metadata.ValueLists in ServerJson.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.OptionalMetadataStructure
{
    /// <summary>
    /// Both lists start empty through their initializers and have private setters, so callers
    /// change their contents rather than replace them; an empty list is still written, since only
    /// null counts as the default.
    /// </summary>
    [DataContract]
    public class OptionalMetadataStructureNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "propertyDefs", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         ChildName = "$$$__ChildLabel",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "OptionalMetadataStructure_PropertyDefs")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.PropertyDefs", JsonListMappingMode.SameMapperForEachArrayItem)]
        public List<int> PropertyDefs { get; private set; } = new List<int>();

        /// <summary>
        /// Duplicates are not rejected here; a List&lt;int&gt; keeps whatever values are added.
        /// </summary>
        [DataMember(Name = "valueLists", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         ChildName = "$$$__ChildLabel",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "OptionalMetadataStructure_ValueLists")]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ValueLists", JsonListMappingMode.SameMapperForEachArrayItem)]
        public List<int> ValueLists { get; private set; } = new List<int>();
        // JSON mapping - END
    }
}
