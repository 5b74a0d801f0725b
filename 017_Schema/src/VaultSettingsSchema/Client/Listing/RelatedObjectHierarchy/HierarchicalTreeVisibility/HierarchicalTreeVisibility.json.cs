/*
 * Describes one rule in a list of rules about showing related objects for a main object. It has
 * the same layout as the relationship visibility rule, without the direction flags, the recursive
 * match flag, the property definition filter and the related object type filter. Its flags and
 * identifier lists map into RegistryJson under
 * MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject through paths containing a
 * <ruleName> segment. A hidden per-instance GUID tells elements apart, and Order values fix the
 * serialized sequence.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonAdaptor;
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.JsonMapping.Mapper;
using MFiles.VAF.Configuration.AdminConfigurations;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.HierarchicalTreeVisibility
{

        
        /// <summary>
        /// The editor labels each element of the rule list with its ruleName value.
        /// </summary>
        [DataContract]    
        [JsonConfEditor(NameMember = "ruleName")]
        public class HierarchicalTreeVisibilityNode
        
        {
            /// <summary>
            /// Null is omitted from the output while an explicit false is kept. The editor default
            /// of true does not set the property.
            /// </summary>
            [DataMember(Name = "enabled" , Order = 2, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_Enabled", DefaultValue = true )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject.<ruleName>.Enabled")]
            public bool? Enabled { get; set; }
            
            /// <summary>
            /// The editor requires this value. It has no mapping of its own and is what the
            /// &lt;ruleName&gt; segment of this rule's mapping paths refers to.
            /// </summary>
            [DataMember(Name = "ruleName" , Order = 1, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_RuleName", IsRequired = true)]
            public String RuleName { get; set; }
            
            /// <summary>
            /// Order 6 places this after all identifier lists. Null is dropped and false is
            /// written.
            /// </summary>
            [DataMember(Name = "canShow" , Order = 6, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_CanShow", DefaultValue = false )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject.<ruleName>.CanShow")]
            public bool? CanShow { get; set; }
            
            /// <summary>
            /// Starts as an empty list that outside code can fill but not replace. It is serialized
            /// even when empty and is converted for RegistryJson by
            /// MFIdentifiersToCommaSeparatedIdsMapper.
            /// </summary>
            [DataMember(Name = "mainObjectType" , Order = 4, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFObjType(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject.<ruleName>.MainObjectType")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> MainObjectType { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// Same shape as MainObjectType and written right after it at Order 5.
            /// </summary>
            [DataMember(Name = "parentOfMainObjectType" , Order = 5, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFObjType(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectType")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject.<ruleName>.ParentOfMainObjectType")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> ParentOfMainObjectType { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// Order 3 writes the view list before both object type lists. It uses MFView
            /// validation and allows an empty identifier.
            /// </summary>
            [DataMember(Name = "view" , Order = 3, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFView(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_View")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelatedObjectsForMainObject.<ruleName>.View")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> View { get; private set; } = new List<MFIdentifier>();
            
            
            /// <summary>
            /// Each new instance gets a fresh hyphenated GUID string. The editor hides it, requires
            /// it and clears it on copy, so duplicated rules do not share one.
            /// ArrayElementGuidMapper handles it for RegistryJson.
            /// </summary>
            [DataMember(Name = "arrayElementGuid" , Order = 99, EmitDefaultValue = false)]
        
            [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectRules.CanShowRelatedObjectsForMainObject.<ruleName>.ArrayElementGuid")]
            
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "RegistryJson")]
            public String ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
            
        }
}
