/*
 * Defines the listing section of the vault settings schema as a data contract. Each member either
 * nests a further section or holds a nullable value that the configuration editor shows with
 * localized labels. The scalar members carry JsonMapping paths into the RegistryJson target under
 * MFShell. The nested sections carry no mapping here and rely on their own types. Every member is
 * optional and is left out of the serialized output while it is null.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonAdaptor;
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.JsonMapping.Mapper;
using MFiles.VAF.Configuration.AdminConfigurations;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.ExpandOnRefresh;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Exporting;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Groups;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.RelatedObjectHierarchy;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing
{

        /// <summary>
        /// All members share Order 99, so a DataContract serializer orders them alphabetically by
        /// data member name, which here matches the declaration order.
        /// </summary>
        [DataContract]
        public class ListingNode
        
        {
            [DataMember(Name = "expandOnRefresh" , Order = 99, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ExpandOnRefresh")]
            public ExpandOnRefreshNode ExpandOnRefresh { get; set; }
            
            [DataMember(Name = "exporting" , Order = 99, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Exporting")]
            public ExportingNode Exporting { get; set; }
            
            /// <summary>
            /// The type is bool? so that null means unset and is dropped by EmitDefaultValue =
            /// false, while an explicit false is still written. The editor's DefaultValue of false
            /// does not set the property, which starts null.
            /// </summary>
            [DataMember(Name = "forceResetViewState" , Order = 99, EmitDefaultValue = false)]
        
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ForceResetViewState", DefaultValue = false )]
            
            [JsonMapping("RegistryJson","$.MFShell.ForceResetViewState")]
            public bool? ForceResetViewState { get; set; }
            
            /// <summary>
            /// ShowWhen makes the editor show this section only when the parent's 'groups' child
            /// passes the test. The test accepts any truthy value and also present values that are
            /// falsy: '', false, 0 or something with length 0.
            /// </summary>
            [DataMember(Name = "groups" , Order = 99, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Groups", ShowWhen = ".parent._children{.key == 'groups' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
            public GroupsNode Groups { get; set; }
            
            /// <summary>
            /// The type is int? for the same reason as the flag above: 0 is a real value and is
            /// written, while null is omitted. The editor default of 200 does not fill the
            /// property, so code reading it must handle null itself.
            /// </summary>
            [DataMember(Name = "objectsPerGroupInSearchResults" , Order = 99, EmitDefaultValue = false)]
        
            [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ObjectsPerGroupInSearchResults", DefaultValue = 200 )]
            
            [JsonMapping("RegistryJson","$.MFShell.ObjectsPerGroupInSearchResults")]
            public int? ObjectsPerGroupInSearchResults { get; set; }
            
            /// <summary>
            /// Same pattern with an editor default of 500. The limits for views and for search
            /// results map to separate MFShell keys and do not affect each other.
            /// </summary>
            [DataMember(Name = "objectsPerGroupInViews" , Order = 99, EmitDefaultValue = false)]
        
            [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ObjectsPerGroupInViews", DefaultValue = 500 )]
            
            [JsonMapping("RegistryJson","$.MFShell.ObjectsPerGroupInViews")]
            public int? ObjectsPerGroupInViews { get; set; }
            
            /// <summary>
            /// A nested section with no mapping of its own; its rule lists and their elements carry
            /// the RegistryJson paths.
            /// </summary>
            [DataMember(Name = "relatedObjectHierarchy" , Order = 99, EmitDefaultValue = false)]
            [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_RelatedObjectHierarchy")]
            public RelatedObjectHierarchyNode RelatedObjectHierarchy { get; set; }
            
        }
}
