/*
 * Defines the root of the vault settings editor tree: one nullable node property per settings
 * area, plus the Addins list. Each member is tagged with a data-contract name and editor label
 * resources, and many also carry a Security level or a Feature attribute. The node classes shown
 * declare their own JsonMapping paths; at this level only Addins declares one. The static
 * ResourceManager property hands out the shared TextResources manager on every read. The
 * underscore aliases near the top let several node types from sibling namespaces be named briefly.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Resources;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.AddInSettings;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Assignments;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.AsyncTask;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.DocumentComparison;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Duplicates;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.FileOperations;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.FilePreviews;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.GroundLink;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.MetadataStructureCache;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.OptionalMetadataStructure;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Scripting;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Security;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Thumbnails;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.UserGroups;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.VaultApplications;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Views;
using Automatic_Semantic_alias = CyviRel.VaultSettingsManager.Schema.VaultSettings.AutomaticSemanticAlias.AutomaticSemanticAliasNode;
using Blob_storage = CyviRel.VaultSettingsManager.Schema.VaultSettings.BlobStorage.BlobStorageNode;
using External_connections = CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.ExternalConnectionsNode;
using External_repositories = CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalRepositories.ExternalRepositoriesNode;
using External_sources = CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.ExternalSourcesNode;
using Event_Log = CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.EventLogNode;
using Translatable_Titles = CyviRel.VaultSettingsManager.Schema.VaultSettings.TranslatableTitles.TranslatableTitlesNode;
using System.Resources;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
    /// <summary>
    /// Every node property starts null, and with EmitDefaultValue = false a node that was never set
    /// is left out of the serialized root. All members share Order 99, so Order does not separate
    /// them; the serializer's tie rule decides their relative order.
    /// </summary>
    [DataContract]
    public class VaultSettingsSchema
    {
        /// <summary>
        /// Resource manager for resolving language-dependent resources.
        /// </summary>
        public static ResourceManager ResourceManager => TextResources.ResourceManager;

        /// <summary>
        /// Label and HelpText hold the same $$$__ tokens on every member. ResourceIdPrefix is the
        /// only part of the editor attribute that differs from member to member. This
        /// JsonConfEditor is spread over several lines but sets the same three values as the
        /// one-line attributes below.
        /// </summary>
        [DataMember(Name = "assignments", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments"
            )]
        public AssignmentsNode Assignments { get; set; }

        /// <summary>
        /// Typed through the Automatic_Semantic_alias alias. This node carries both an account
        /// administrator change level and a Feature attribute.
        /// </summary>
        [DataMember(Name = "automaticSemanticAlias", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "AutomaticSemanticAlias")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        [Feature("V21359_AutomaticSemanticAliases")]
        public Automatic_Semantic_alias AutomaticSemanticAlias { get; set; }

        /// <summary>
        /// Marked for change at the system administrator level, with no Feature attribute.
        /// </summary>
        [DataMember(Name = "asyncTask", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "AsyncTask")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public AsyncTaskNode AsyncTask { get; set; }

        /// <summary>
        /// ShowWhen matches when the blobStorage entry among its siblings has a value that is
        /// truthy or is '', false, 0 or zero-length; none of its cases lists a missing value.
        /// Security marks the system administrator level.
        /// </summary>
        [DataMember(Name = "blobStorage", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "BlobStorage", ShowWhen = ".parent._children{.key == 'blobStorage' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public Blob_storage BlobStorage { get; set; }

        /// <summary>
        /// ExternalConnections and the next member, ExternalSources, are typed through underscore
        /// aliases and carry neither Security nor Feature attributes.
        /// </summary>
        [DataMember(Name = "externalConnections", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "ExternalConnections")]
        public External_connections ExternalConnections { get; set; }

        [DataMember(Name = "externalSources", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "ExternalSources")]
        public External_sources ExternalSources { get; set; }

        /// <summary>
        /// Replication carries only the data-contract and editor attributes, with no access level
        /// or feature tag.
        /// </summary>
        [DataMember(Name = "replication", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication")]
        public ReplicationNode Replication { get; set; }

        /// <summary>
        /// Client is tagged with a Feature attribute but no Security attribute. TranslatableTitles
        /// is the only other feature-tagged member with no Security attribute.
        /// </summary>
        [DataMember(Name = "client", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client")]
        [Feature("F5494_ClientSettings")]
        public ClientNode Client { get; set; }

        /// <summary>
        /// Database has neither an access level nor a feature tag.
        /// </summary>
        [DataMember(Name = "database", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Database")]
        public DatabaseNode Database { get; set; }

        /// <summary>
        /// DocumentComparison, like Duplicates below, pairs the account administrator level with a
        /// Feature attribute.
        /// </summary>
        [DataMember(Name = "documentComparison", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "DocumentComparison")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        [Feature("F6632_DocumentComparison")]
        public DocumentComparisonNode DocumentComparison { get; set; }

        /// <summary>
        /// Same pairing of account administrator level and Feature attribute as DocumentComparison.
        /// </summary>
        [DataMember(Name = "duplicates", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Duplicates")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        [Feature("F4107_DuplicatesFunctionality")]
        public DuplicatesNode Duplicates { get; set; }

        /// <summary>
        /// Typed through the Event_Log alias, with no access level.
        /// </summary>
        [DataMember(Name = "eventLog", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "EventLog")]
        public Event_Log EventLog { get; set; }

        /// <summary>
        /// Typed through the External_repositories alias and marked for change at the system
        /// administrator level.
        /// </summary>
        [DataMember(Name = "externalRepositories", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "ExternalRepositories")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public External_repositories ExternalRepositories { get; set; }

        /// <summary>
        /// Marked for change at the account administrator level, with no feature tag.
        /// </summary>
        [DataMember(Name = "fileOperations", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "FileOperations")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        public FileOperationsNode FileOperations { get; set; }

        /// <summary>
        /// Marked for change at the system administrator level.
        /// </summary>
        [DataMember(Name = "filePreviews", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "FilePreviews")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public FilePreviewsNode FilePreviews { get; set; }

        /// <summary>
        /// Carries both a Feature attribute and the account administrator level, listed in the
        /// reverse order of the neighbouring members.
        /// </summary>
        [DataMember(Name = "groundLink", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "GroundLink")]
        [Feature("F1942_GroundLink")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        public GroundLinkNode GroundLink { get; set; }

        /// <summary>
        /// Uses the same presence-based ShowWhen condition as blobStorage, keyed on
        /// metadataStructureCache, together with the system administrator level.
        /// </summary>
        [DataMember(Name = "metadataStructureCache", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "MetadataStructureCache", ShowWhen = ".parent._children{.key == 'metadataStructureCache' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public MetadataStructureCacheNode MetadataStructureCache { get; set; }

        /// <summary>
        /// Marked for change at the account administrator level.
        /// </summary>
        [DataMember(Name = "multiFileDocuments", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "MultiFileDocuments")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        public MultiFileDocumentsNode MultiFileDocuments { get; set; }

        /// <summary>
        /// Notifications has no access level or feature tag.
        /// </summary>
        [DataMember(Name = "notifications", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Notifications")]
        public NotificationsNode Notifications { get; set; }

        /// <summary>
        /// Uses the presence-based ShowWhen condition but, unlike blobStorage,
        /// metadataStructureCache and vaultApplications, has no Security attribute.
        /// </summary>
        [DataMember(Name = "optionalMetadataStructure", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "OptionalMetadataStructure", ShowWhen = ".parent._children{.key == 'optionalMetadataStructure' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public OptionalMetadataStructureNode OptionalMetadataStructure { get; set; }

        /// <summary>
        /// PdfConversion carries only the data-contract and editor attributes.
        /// </summary>
        [DataMember(Name = "pdfConversion", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "PdfConversion")]
        public PdfConversionNode PdfConversion { get; set; }

        /// <summary>
        /// Performance is marked for change at the system administrator level.
        /// </summary>
        [DataMember(Name = "performance", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Performance")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public PerformanceNode Performance { get; set; }

        /// <summary>
        /// Combines a Feature attribute with the account administrator level.
        /// </summary>
        [DataMember(Name = "realObjectTypeHierarchies", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "RealObjectTypeHierarchies")]
        [Feature("F6834_HierarchicalRealObjectTypeProperty")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        public RealObjectTypeHierarchiesNode RealObjectTypeHierarchies { get; set; }

        /// <summary>
        /// Reporting, and the ScanningAndOcr and Scripting nodes after it, are marked for change at
        /// the system administrator level.
        /// </summary>
        [DataMember(Name = "reporting", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Reporting")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public ReportingNode Reporting { get; set; }

        [DataMember(Name = "scanningAndOcr", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "ScanningAndOcr")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public ScanningAndOcrNode ScanningAndOcr { get; set; }

        [DataMember(Name = "scripting", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Scripting")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public ScriptingNode Scripting { get; set; }

        /// <summary>
        /// Search and the Security node below carry no access level of their own.
        /// </summary>
        [DataMember(Name = "search", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search")]
        public SearchNode Search { get; set; }

        [DataMember(Name = "security", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security")]
        public SecurityNode Security { get; set; }

        /// <summary>
        /// Leads to ThumbnailsNode, whose members map under $.MFServer.Thumbnail.
        /// </summary>
        [DataMember(Name = "thumbnails", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails")]
        public ThumbnailsNode Thumbnails { get; set; }

        /// <summary>
        /// Typed through the Translatable_Titles alias; it has a Feature attribute but no access
        /// level.
        /// </summary>
        [DataMember(Name = "translatableTitles", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "TranslatableTitles")]
        [Feature("F750_TranslatableTitles")]
        public Translatable_Titles TranslatableTitles { get; set; }

        /// <summary>
        /// Leads to UserGroupsNode and from there to the Active Directory import settings.
        /// </summary>
        [DataMember(Name = "userGroups", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups")]
        public UserGroupsNode UserGroups { get; set; }

        /// <summary>
        /// Combines the presence-based ShowWhen condition with the system administrator level.
        /// </summary>
        [DataMember(Name = "vaultApplications", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "VaultApplications", ShowWhen = ".parent._children{.key == 'vaultApplications' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public VaultApplicationsNode VaultApplications { get; set; }

        /// <summary>
        /// Views has no access level or feature tag.
        /// </summary>
        [DataMember(Name = "views", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views")]
        public ViewsNode Views { get; set; }

        /// <summary>
        /// The only list in this class and the only member here with its own JsonMapping, which
        /// maps the whole list to $.MFServer.AddInSettings. The context is named with a string
        /// literal, while the node classes use ConfigurationSectionContext.ServerJson. ChildName
        /// gives each entry its own label resource. The property name Addins differs from the data
        /// member name addInSettings. The setter is public, so the list can be replaced; a null
        /// list would be omitted under EmitDefaultValue = false.
        /// </summary>
        [DataMember(Name = "addInSettings", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ChildName = "$$$__ChildLabel", ResourceIdPrefix = "AddInSettings")]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.AddInSettings")]
        [Feature("F19538_vNextConfigServiceFabric")]
        [MFiles.VAF.Configuration.Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.ACCOUNT_ADMINISTRATOR)]
        public List<AddInSettingsNode> Addins { get; set; } = new List<AddInSettingsNode>();
    }
}
