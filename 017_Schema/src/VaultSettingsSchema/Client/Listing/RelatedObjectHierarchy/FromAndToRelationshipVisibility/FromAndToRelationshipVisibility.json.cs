/*
 * Describes one rule in a list of relationship visibility rules, edited as a list element that is
 * labelled by its ruleName member. The flags and identifier lists map into RegistryJson under
 * MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject, each through a path containing a
 * <ruleName> segment. Identifier lists are converted for that target by
 * MFIdentifiersToCommaSeparatedIdsMapper. A hidden GUID is generated per instance to tell elements
 * apart. The Order values, not the declaration order, decide the serialized sequence.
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

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy.FromAndToRelationshipVisibility
{

        
        /// <summary>
        /// NameMember points the editor at the ruleName data member, so that value labels each
        /// element in the rule list.
        /// </summary>
        [DataContract]    
        [JsonConfEditor(NameMember = "ruleName")]
        public class FromAndToRelationshipVisibilityNode
        
        {
            /// <summary>
            /// Order 2 places this right after ruleName in the output. A null value writes no
            /// Enabled key, and the editor default of true is not stored in the property.
            /// </summary>
            [DataMember(Name = "enabled" , Order = 2, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_Enabled", DefaultValue = true )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.Enabled")]
            public bool? Enabled { get; set; }
            
            /// <summary>
            /// Declared early but given Order 10, so it is written after both direction flags. Like
            /// the other bool? members, false is written and null is dropped.
            /// </summary>
            [DataMember(Name = "matchRecursiveRelatedObjectOnly" , Order = 10, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_MatchRecursiveRelatedObjectOnly", DefaultValue = false )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.MatchRecursiveRelatedObjectOnly")]
            public bool? MatchRecursiveRelatedObjectOnly { get; set; }
            
            /// <summary>
            /// Orders 8 and 9 keep the from and to flags next to each other in the output. Each
            /// maps to its own key, so the two can be set independently.
            /// </summary>
            [DataMember(Name = "matchFromRelationships" , Order = 8, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_MatchFromRelationships", DefaultValue = true )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.MatchFromRelationships")]
            public bool? MatchFromRelationships { get; set; }
            
            [DataMember(Name = "matchToRelationships" , Order = 9, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_MatchToRelationships", DefaultValue = true )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.MatchToRelationships")]
            public bool? MatchToRelationships { get; set; }
            
            /// <summary>
            /// The editor insists on a value through IsRequired. This member has no JsonMapping of
            /// its own; its value is what the &lt;ruleName&gt; segment in the other members'
            /// mapping paths refers to.
            /// </summary>
            [DataMember(Name = "ruleName" , Order = 1, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_RuleName", IsRequired = true)]
            public String RuleName { get; set; }
            
            /// <summary>
            /// Order 11 makes this the last value written before the hidden GUID.
            /// </summary>
            [DataMember(Name = "canShow" , Order = 11, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_CanShow", DefaultValue = false )]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.CanShow")]
            public bool? CanShow { get; set; }
            
            /// <summary>
            /// Identifier lists start empty and have private setters. Code outside the class can
            /// add or clear items but cannot replace the list or set it to null. An empty list is
            /// not a default value, so EmitDefaultValue = false still writes it. AllowEmpty lets
            /// validation accept an empty identifier.
            /// </summary>
            [DataMember(Name = "mainObjectType" , Order = 5, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFObjType(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_MainObjectType")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.MainObjectType")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> MainObjectType { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// Same shape as MainObjectType, written at Order 6 between the main object type and
            /// the property definitions.
            /// </summary>
            [DataMember(Name = "parentOfMainObjectType" , Order = 6, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFObjType(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_ParentOfMainObjectType")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.ParentOfMainObjectType")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> ParentOfMainObjectType { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// Validation limits the choices to property definitions of lookup or multi-select
            /// lookup datatype. Any other datatype is rejected by the editor.
            /// </summary>
            [DataMember(Name = "propertyDef" , Order = 7, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFPropertyDef(AllowEmpty = true, Datatypes = new MFilesAPI.MFDataType[]{ MFilesAPI.MFDataType.MFDatatypeLookup , MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup })]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_PropertyDef")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.PropertyDef")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> PropertyDef { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// Order 4 writes the related object type before the main object type, even though it
            /// is declared after it.
            /// </summary>
            [DataMember(Name = "relatedObjectType" , Order = 4, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFObjType(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_RelatedObjectType")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.RelatedObjectType")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> RelatedObjectType { get; private set; } = new List<MFIdentifier>();
            
            /// <summary>
            /// An identifier list like the others, but checked with MFView validation and given no
            /// ChildName for its elements. Order 3 makes it the first list written.
            /// </summary>
            [DataMember(Name = "view" , Order = 3, EmitDefaultValue = false)]
            [MFiles.VAF.Configuration.MFView(AllowEmpty = true)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy_FromAndToRelationshipVisibility_View")]
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectsRules.CanShowRelationshipAsRelatedObject.<ruleName>.View")]
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.MFIdentifiersToCommaSeparatedIdsMapper), "RegistryJson")]
            public List<MFIdentifier> View { get; private set; } = new List<MFIdentifier>();
            
            
            /// <summary>
            /// Each instance creation makes a new GUID string in the 36-character hyphenated form,
            /// so every new rule gets a distinct value without input. Hidden keeps it out of view,
            /// and ClearOnCopy asks the editor to clear it when an element is copied, so a copy
            /// does not keep its source's GUID. ArrayElementGuidMapper handles its value for
            /// RegistryJson.
            /// </summary>
            [DataMember(Name = "arrayElementGuid" , Order = 99, EmitDefaultValue = false)]
        
            [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
            
            [JsonMapping("RegistryJson","$.MFShell.RelatedObjectRules.CanShowRelationshipAsRelatedObject.<ruleName>.ArrayElementGuid")]
            
            [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "RegistryJson")]
            public String ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
            
        }
}
