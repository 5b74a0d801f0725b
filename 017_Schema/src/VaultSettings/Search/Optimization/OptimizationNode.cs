/*
 * Describes one per-object-type search tuning entry: the object type it targets, whether its name
 * index is boosted and whether ACL checks are skipped when searching its items. Each property
 * pairs a stored key with editor hints and a ServerJson path under
 * $.MFServer.Metadata.ObjectTypes[*], so each entry lines up with one element of that array.
 */
using System;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Optimization
{
    /// <summary>
    /// NameMember points the editor at the objectType member of this entry.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "objectType")]
    public class OptimizationNode
    {
        [DataMember(Name = "objectType", EmitDefaultValue = false, Order = 1)]
        [MFObjType]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Optimization_ObjectType"
            , IsRequired = true
        )]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ObjectTypes[*].ObjTypeID")]
        public MFiles.VAF.Configuration.MFIdentifier ObjectType { get; set; }

        /// <summary>
        /// The editor's DefaultValue of true is not assigned here, so a new node holds null. Null
        /// is left out on write, but an explicit false is still written because the default of
        /// bool? is null, not false.
        /// </summary>
        [DataMember(Name = "boostNameIndex", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Optimization_BoostNameIndex"
            , DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ObjectTypes[*].BoostNameIndexInSearchingObjectTypeItems")]
        public bool? BoostNameIndex { get; set; }

        /// <summary>
        /// This works like boostNameIndex: null is omitted, and false is written even though it
        /// matches the editor's suggestion.
        /// </summary>
        [DataMember(Name = "skipAclChecks", EmitDefaultValue = false, Order = 3)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Optimization_SkipAclChecks"
             , DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ObjectTypes[*].SkipACLChecksInSearchingObjectTypeItems")]
        public bool? SkipAclChecks { get; set; }

        /// <summary>
        /// Each new instance gets its own GUID string, so two entries built in code never share
        /// one. The field is hidden in the editor, flagged ClearOnCopy and written last (Order 99).
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.Metadata.ObjectTypes[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
