/*
 * Describes one named rule for placing related objects under a group label in the listing. The
 * <ruleName> segment in every RegistryJson path matches RuleName's data name, so each rule's flags
 * and identifier lists are keyed by that rule's name beneath MFShell. The identifier lists pass
 * through a value mapper on their way to RegistryJson. A hidden per-instance GUID tags each rule.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;



namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.GroupingLabels
{


    /// <summary>
    /// The editor labels each rule in a list by its ruleName value.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "ruleName")]
    public class GroupingLabelsNode
    {
        /// <summary>
        /// Carries no JsonMapping of its own. Its value enters only through the &lt;ruleName&gt;
        /// segment of the other members' paths, so two rules with the same name would map to the
        /// same keys.
        /// </summary>
        [DataMember(Name = "ruleName", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_RuleName", IsRequired = true)]
        public string RuleName { get; set; }

        /// <summary>
        /// The editor default is true, but the stored value stays null, and unwritten, until it is
        /// set explicitly.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_Enabled", DefaultValue = true)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.Enabled")]
        public bool? Enabled { get; set; }

        /// <summary>
        /// Declared third, but Order 8 puts it after every other member except the GUID at Order 99
        /// in serialized output.
        /// </summary>
        [DataMember(Name = "canPlaceUnderGroupLabel", EmitDefaultValue = false, Order = 8)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_CanPlaceUnderGroupLabel", DefaultValue = false)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.CanPlaceUnderGroupLabel")]
        public bool? CanPlaceUnderGroupLabel { get; set; }


        /// <summary>
        /// AllowEmpty lets the view selection be left blank. A newly built rule starts with an
        /// empty list rather than null, and an empty list is still written because EmitDefaultValue
        /// only drops null.
        /// </summary>
        [DataMember(Name = "view", EmitDefaultValue = false, Order = 3)]
        [MFView(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_View")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.View")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> View { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// Each identifier list in this rule uses the same mapper type for its RegistryJson value,
        /// so all four share one stored format.
        /// </summary>
        [DataMember(Name = "relatedObjectType", EmitDefaultValue = false, Order = 4)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_RelatedObjectType")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.RelatedObjectType")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> RelatedObjectType { get; private set; } = new List<MFIdentifier>();
        
        [DataMember(Name = "mainObjectType", EmitDefaultValue = false, Order = 6)]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_MainObjectType")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.MainObjectType")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> MainObjectType { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// The property picker is limited to lookup and multi-select lookup datatypes, so only
        /// lookup-typed properties can be chosen.
        /// </summary>
        [DataMember(Name = "mainObjectPropertyDef", EmitDefaultValue = false, Order = 7)]
        [MFPropertyDef(AllowEmpty = true, Datatypes = new[] { MFDataType.MFDatatypeLookup, MFDataType.MFDatatypeMultiSelectLookup })]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels_MainObjectPropertyDef")]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.MainObjectPropertyDef")]
        [JsonValueMapper(typeof(MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
        public List<MFIdentifier> MainObjectPropertyDef { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// The initializer generates a fresh GUID string for every instance. The editor hides it,
        /// requires it and clears it on copy, and a separate mapper handles its RegistryJson value.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("RegistryJson", "$.MFShell.RelatedObjectRules.CanPlaceRelatedObjectUnderGroupLabel.<ruleName>.ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "RegistryJson")]
        public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
    }
}
