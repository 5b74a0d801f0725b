/*
 * Describes one named rule deciding whether the listing shows a link to create a related object.
 * Like the grouping-label rule, it has a RuleName matching the <ruleName> segment of each
 * RegistryJson path under MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink. It also has
 * nullable flags, identifier lists sent through a value mapper, and a hidden per-instance GUID. It
 * adds a parent-of-main object type list and numbers its members from 1 to 7, then places the GUID
 * at 99.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;



namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.ObjectCreationLinks
{


    /// <summary>
    /// The editor labels each rule in a list by its ruleName value.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "ruleName")]
    public class ObjectCreationLinksNode
    {
        /// <summary>
        /// Has no mapping of its own. Because it keys every other mapped setting, two rules sharing
        /// a name would share registry keys.
        /// </summary>
        [DataMember(Name = "ruleName", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RuleName", IsRequired = true)]
        public string RuleName { get; set; }

        /// <summary>
        /// Unlike the grouping-label rule, the editor default here is false. Null still means unset
        /// and is omitted from output.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_Enabled", DefaultValue = false)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.Enabled")]
        public bool? Enabled { get; set; }

        /// <summary>
        /// Declared second, but Order 7 places it after the view and the three object type lists
        /// and ahead of the GUID at 99.
        /// </summary>
        [DataMember(Name = "canShow", EmitDefaultValue = false, Order = 7)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_CanShow", DefaultValue = false)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.CanShow")]
        public bool? CanShow { get; set; }

        /// <summary>
        /// AllowEmpty permits an empty view choice. A new rule starts with an empty list, which
        /// EmitDefaultValue still writes because only null is dropped.
        /// </summary>
        [DataMember(Name = "view", EmitDefaultValue = false, Order = 3)]
        [MFView(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_View")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.View")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> View { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// Each identifier list here uses the same mapper type for its RegistryJson value, so all
        /// four share one stored format.
        /// </summary>
        [DataMember(Name = "relatedObjectType", EmitDefaultValue = false, Order = 4)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.RelatedObjectType")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> RelatedObjectType { get; private set; } = new List<MFIdentifier>();
        
        [DataMember(Name = "mainObjectType", EmitDefaultValue = false, Order = 5)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.MainObjectType")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> MainObjectType { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// This is the third object type list, with the same empty-list and mapper handling as
        /// RelatedObjectType and MainObjectType. Order 6 places it right after MainObjectType.
        /// </summary>
        [DataMember(Name = "parentOfMainObjectType", EmitDefaultValue = false, Order = 6)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanShowCreateRelatedObjectLink.<ruleName>.ParentOfMainObjectType")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> ParentOfMainObjectType { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// The initializer gives every instance its own GUID string, so separately built rules
        /// start with distinct identifiers. The editor hides it, requires it and clears it on copy.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectRules.CanShowCreateRelatedObjectLink.<ruleName>.ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "RegistryJson")]
        public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
    }
}
