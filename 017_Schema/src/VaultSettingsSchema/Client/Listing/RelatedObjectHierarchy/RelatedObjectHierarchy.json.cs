/*
 * Groups the related object hierarchy settings into four ordered lists of rule elements, each
 * edited with its own labels and element name. This node maps nothing to RegistryJson itself. The
 * element types carry the mapping, such as the two visibility rules, whose paths include a
 * <ruleName> segment.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonAdaptor;
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.JsonMapping.Mapper;
using MFiles.VAF.Configuration.AdminConfigurations;

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.HierarchicalTreeVisibility;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.FromAndToRelationshipVisibility;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.GroupingLabels;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.ObjectCreationLinks;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy
{

        /// <summary>
        /// Each list is created empty and has only a private setter, so callers add or remove
        /// elements rather than replacing the collection. An empty list is still serialized because
        /// it is not null, while EmitDefaultValue = false only drops null.
        /// </summary>
        [DataContract]
        public class RelatedObjectHierarchyNode
        
        {
            /// <summary>
            /// Orders 1 to 4 on the four lists fix their serialized sequence to match the
            /// declaration order.
            /// </summary>
            [DataMember(Name = "hierarchicalTreeVisibility" , Order = 1, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility")]
            public List<HierarchicalTreeVisibilityNode> HierarchicalTreeVisibility { get; private set; } = new List<HierarchicalTreeVisibilityNode>();
            
            [DataMember(Name = "fromAndToRelationshipVisibility" , Order = 2, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility")]
            public List<FromAndToRelationshipVisibilityNode> FromAndToRelationshipVisibility { get; private set; } = new List<FromAndToRelationshipVisibilityNode>();
            
            [DataMember(Name = "groupingLabels" , Order = 3, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_GroupingLabels")]
            public List<GroupingLabelsNode> GroupingLabels { get; private set; } = new List<GroupingLabelsNode>();
            
            [DataMember(Name = "objectCreationLinks" , Order = 4, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks")]
            public List<ObjectCreationLinksNode> ObjectCreationLinks { get; private set; } = new List<ObjectCreationLinksNode>();
            
        }
}
