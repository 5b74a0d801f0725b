/*
 * Describes the client section of the vault settings as a data contract that also drives a
 * configuration editor. One enabled flag gates a set of child setting nodes. Each child is
 * serialized under its own key and shown in the editor only while that flag is true. Two members,
 * the applications node and the recent templates dialog list, are excluded from data contract
 * serialization, and the first is also hidden from the editor.
 */
using System.Collections.Generic;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using System.ComponentModel;
using System.Runtime.Serialization;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Applications;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.DragandDropOperations;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.FileOperations;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RelatedObjectsSearch;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Reports;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Search;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.SearchBar;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TraditionalFolders;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Workflows;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RecentTemplatesDialog;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client
{
    /// <summary>
    /// Serialization writes Enabled first (Order 1), then every child with Order 99. Members that
    /// share an Order are sorted by their data member name, so a new Order 99 child lands by its
    /// key name, not by where it is declared.
    /// </summary>
    [DataContract]
    public class ClientNode
    {
        /// <summary>
        /// With EmitDefaultValue off, a false value is not written at all. A reader that finds no
        /// "enabled" key gets false, which matches the editor default, so off and absent mean the
        /// same. Every ShowWhen expression below looks up the key "enabled", so renaming it here
        /// would keep the child sections from ever showing.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = Strings.Client.Enabled.Label,
                        HelpText = Strings.Client.Enabled.HelpText,
                        ResourceIdPrefix = "Client_Enabled",
                        DefaultValue = false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps this node out of data contract serialization, so a value set here
        /// is neither written nor read with the rest of the client section. Hidden keeps it out of
        /// the editor as well, and unlike its siblings it has no ShowWhen.
        /// </summary>
        [IgnoreDataMember]
        [JsonConfEditor(Label = Strings.Client.Applications.Label,
                        HelpText = Strings.Client.Applications.HelpText,
                        ResourceIdPrefix = "Client_Applications",
                        Hidden = true)]
        public ApplicationsNode Applications { get; set; }

        /// <summary>
        /// The ShowWhen expression searches the parent's child entries for the key 'enabled' and
        /// tests it with a strict === true, so the section appears only when the flag is the
        /// boolean true. Because EmitDefaultValue is off, a null node is left out of the output, so
        /// an untouched section adds no key.
        /// </summary>
        [DataMember(Name = "builtInViews", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.BuiltInViews.Label,
                        HelpText = Strings.Client.BuiltInViews.HelpText,
                        ResourceIdPrefix = "Client_BuiltInViews",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public BuiltInViewsNode BuiltInViews { get; set; }

        /// <summary>
        /// The property name, the label key and the node type spell drag and drop differently. The
        /// serialized key is "dragandDropOperations", exactly as written here.
        /// </summary>
        [DataMember(Name = "dragandDropOperations", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.DragDropOperations.Label,
                        HelpText = Strings.Client.DragDropOperations.HelpText,
                        ResourceIdPrefix = "Client_DragandDropOperations",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public DragAndDropOperationsNode DragandDropOperations { get; set; }

        /// <summary>
        /// Shown only while enabled is true, and left out of the output while null.
        /// </summary>
        [DataMember(Name = "fileOperations", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.FileOperations.Label,
                        HelpText = Strings.Client.FileOperations.HelpText,
                        ResourceIdPrefix = "Client_FileOperations",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public FileOperationsNode FileOperations { get; set; }

        /// <summary>
        /// Null when not configured, and then no "listing" key is emitted.
        /// </summary>
        [DataMember(Name = "listing", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.Listing.Label,
                        HelpText = Strings.Client.Listing.HelpText,
                        ResourceIdPrefix = "Client_Listing",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public ListingNode Listing { get; set; }

        /// <summary>
        /// Gated by the same enabled flag as its siblings and omitted while null.
        /// </summary>
        [DataMember(Name = "metadataCard", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.MetadataCard.Label,
                        HelpText = Strings.Client.MetadataCard.HelpText,
                        ResourceIdPrefix = "Client_MetadataCard",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public MetadataCardNode MetadataCard { get; set; }

        /// <summary>
        /// Written before "reports" because both share Order 99 and "rel" sorts ahead of "rep".
        /// </summary>
        [DataMember(Name = "relatedObjectsSearch", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.RelatedObjectsSearch.Label,
                        HelpText = Strings.Client.RelatedObjectsSearch.HelpText,
                        ResourceIdPrefix = "Client_RelatedObjectsSearch",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public RelatedObjectsSearchNode RelatedObjectsSearch { get; set; }

        /// <summary>
        /// Its resource id prefix, like every sibling's, is "Client_" followed by the property
        /// name, which keeps each prefix distinct.
        /// </summary>
        [DataMember(Name = "reports", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.Reports.Label,
                        HelpText = Strings.Client.Reports.HelpText,
                        ResourceIdPrefix = "Client_Reports",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public ReportsNode Reports { get; set; }

        /// <summary>
        /// The key "search" is written before "searchBar", since a name sorts ahead of any longer
        /// name that starts with it.
        /// </summary>
        [DataMember(Name = "search", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.Search.Label,
                        HelpText = Strings.Client.Search.HelpText,
                        ResourceIdPrefix = "Client_Search",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public SearchNode Search { get; set; }

        /// <summary>
        /// Gated by the same enabled flag as Search but serialized under its own key with its own
        /// node type.
        /// </summary>
        [DataMember(Name = "searchBar", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.SearchBar.Label,
                        HelpText = Strings.Client.SearchBar.HelpText,
                        ResourceIdPrefix = "Client_SearchBar",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public SearchBarNode SearchBar { get; set; }

        /// <summary>
        /// Null by default. Setting it to an empty TaskAreaNode still emits a "taskArea" key, since
        /// only null is skipped.
        /// </summary>
        [DataMember(Name = "taskArea", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.TaskArea.Label,
                        HelpText = Strings.Client.TaskArea.HelpText,
                        ResourceIdPrefix = "Client_TaskArea",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public TaskAreaNode TaskArea { get; set; }

        /// <summary>
        /// Follows the same pattern: Order 99 key "traditionalFolders", hidden in the editor unless
        /// enabled is true.
        /// </summary>
        [DataMember(Name = "traditionalFolders", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.TraditionalFolders.Label,
                        HelpText = Strings.Client.TraditionalFolders.HelpText,
                        ResourceIdPrefix = "Client_TraditionalFolders",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public TraditionalFoldersNode TraditionalFolders { get; set; }

        /// <summary>
        /// Last of the Order 99 children by name, so "workflows" ends the serialized client
        /// section.
        /// </summary>
        [DataMember(Name = "workflows", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.Workflows.Label,
                        HelpText = Strings.Client.Workflows.HelpText,
                        ResourceIdPrefix = "Client_Workflows",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public WorkflowsNode Workflows { get; set; }

        /// <summary>
        /// A list rather than a single node, so several dialog entries can be edited. The private
        /// setter lets callers change the list's contents but not replace the list. The initializer
        /// gives each newly constructed ClientNode an empty list instead of null. It shares the
        /// enabled gate in the editor but, like Applications, carries IgnoreDataMember, so data
        /// contract serialization neither writes nor reads it.
        /// </summary>
        [IgnoreDataMember]
        [JsonConfEditor(Label = Strings.Client.RecentTemplatesDialog.Label,
                        HelpText = Strings.Client.RecentTemplatesDialog.HelpText,
                        ResourceIdPrefix = "Client_RecentTemplatesDialog",
                        ShowWhen = ".parent._children{ .key == 'enabled' && .value === true }")]
        public List<RecentTemplatesDialogNode> RecentTemplatesDialog { get; private set; } = new List<RecentTemplatesDialogNode>();
    }
}
