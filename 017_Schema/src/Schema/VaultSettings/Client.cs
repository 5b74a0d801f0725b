/*
 * Defines the data-contract model for client-side vault settings: task area, search bar, reports,
 * related-objects search and recent-templates dialog nodes. None of the classes has method logic;
 * their behavior comes from attributes and property initializers. DataMember sets each serialized
 * JSON name, JsonConfEditor shapes how the configuration editor shows the value, and JsonMapping
 * ties it to a path in a document named RegistryJson. TaskAreaNode and SearchBarNode hold nested
 * nodes or lists of nodes, forming the tree the editor walks. Keyed list items put an
 * angle-bracket placeholder in their paths, such as <cmdKey> or <objectType>, whose name matches
 * one of that item's own members.
 */
using MFiles.VAF.Configuration;
using System;
using Newtonsoft.Json;
using MFiles.VAF.Configuration.JsonAdaptor;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.SearchBar;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Reports;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RelatedObjectsSearch;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RecentTemplatesDialog;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea
{
	/// <summary>
	/// Of its four members, CustomGroups and Groups carry IgnoreDataMember, so only
	/// FixMf10Beta1TaskPaneConfiguration and ShellCommands appear in the serialized form.
	/// </summary>
	[DataContract()]
	public class TaskAreaNode
	{
		/// <summary>
		/// Null means unset and, with EmitDefaultValue=false, is left out of the output, while an
		/// explicit false is written. The editor's DefaultValue=false does not change the property,
		/// which starts null. The ShowWhen filter looks for the sibling entry with this key holding
		/// a truthy value or any of empty string, false, 0 or zero length.
		/// </summary>
		[DataMember(Name="fixMf10Beta1TaskPaneConfiguration", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_FixMf10Beta1TaskPaneConfiguration", ShowWhen=".parent._children{.key == 'fixMf10Beta1TaskPaneConfiguration' && ( .value || .value === \'\' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("RegistryJson", "$.MFShell.FixMF10Beta1TaskPaneConfiguration", JsonListMappingMode.SingleItem)]
		public bool? FixMf10Beta1TaskPaneConfiguration { get; set; } = null;

		/// <summary>
		/// Kept out of the data contract and hidden in the editor. The private setter plus
		/// initializer means a new instance starts with an empty list rather than null, and outside
		/// code adds to that list instead of replacing it.
		/// </summary>
		[IgnoreDataMember()]
		[JsonConfEditor(ChildName="$$$__ChildLabel", HelpText="$$$__HelpText", Hidden=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_CustomGroups")]
		public List<TaskArea.CustomGroups.CustomGroupsNode> CustomGroups { get; private set; } = new List<TaskArea.CustomGroups.CustomGroupsNode>();

		/// <summary>
		/// Same treatment as CustomGroups: excluded from serialization, hidden, and initialized
		/// empty.
		/// </summary>
		[IgnoreDataMember()]
		[JsonConfEditor(ChildName="$$$__ChildLabel", HelpText="$$$__HelpText", Hidden=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_Groups")]
		public List<TaskArea.Groups.GroupsNode> Groups { get; private set; } = new List<TaskArea.Groups.GroupsNode>();

		/// <summary>
		/// Every member in this file uses Order=99, so with equal orders the data contract
		/// serializer falls back to alphabetical order by data member name. An empty list is not
		/// the default value null, so EmitDefaultValue=false does not drop it from the output.
		/// </summary>
		[DataMember(Name="shellCommands", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(ChildName="$$$__ChildLabel", HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands", ShowWhen=".parent._children{.key == 'shellCommands' && ( .value || .value === \'\' || .value === false || .value === 0 || .value.length === 0 ) }")]
		public List<TaskArea.ShellCommands.ShellCommandsNode> ShellCommands { get; private set; } = new List<TaskArea.ShellCommands.ShellCommandsNode>();
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea.ShellCommands
{
	/// <summary>
	/// NameMember points the editor at cmdKey for labelling entries, and each mapped path below
	/// embeds &lt;cmdKey&gt;, so all values of one command share a key segment.
	/// </summary>
	[DataContract()]
	[JsonConfEditor(NameMember="cmdKey")]
	public class ShellCommandsNode
	{
		[DataMember(Name="arguments", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands_Arguments")]
		[JsonMapping("RegistryJson", "$.MFShell.Tasksbar.ShellCommands.<cmdKey>.Arguments", JsonListMappingMode.SingleItem)]
		public string Arguments { get; set; }

		/// <summary>
		/// Name and Executable are required in the editor, while Arguments and Icon are not; any
		/// null string is omitted when serialized.
		/// </summary>
		[DataMember(Name="name", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", IsRequired=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands_Name")]
		[JsonMapping("RegistryJson", "$.MFShell.Tasksbar.ShellCommands.<cmdKey>.Name", JsonListMappingMode.SingleItem)]
		public string Name { get; set; }

		[DataMember(Name="executable", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", IsRequired=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands_Executable")]
		[JsonMapping("RegistryJson", "$.MFShell.Tasksbar.ShellCommands.<cmdKey>.Executable", JsonListMappingMode.SingleItem)]
		public string Executable { get; set; }

		[DataMember(Name="icon", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands_Icon")]
		[JsonMapping("RegistryJson", "$.MFShell.Tasksbar.ShellCommands.<cmdKey>.Icon", JsonListMappingMode.SingleItem)]
		public string Icon { get; set; }

		/// <summary>
		/// Has no JsonMapping of its own; its data member name matches both the NameMember above
		/// and the &lt;cmdKey&gt; placeholder in the sibling paths.
		/// </summary>
		[DataMember(Name="cmdKey", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", IsRequired=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_ShellCommands_CmdKey")]
		public string CmdKey { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea.Groups
{
	/// <summary>
	/// Holds the expanded state of one task pane group, labelled in the editor by groupId.
	/// </summary>
	[DataContract()]
	[JsonConfEditor(NameMember="groupId")]
	public class GroupsNode
	{
		/// <summary>
		/// The mapped key is Group_ followed by the &lt;GroupId&gt; placeholder. Null leaves the
		/// state out of the output, while false is written.
		/// </summary>
		[DataMember(Name="expanded", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_Groups_Expanded")]
		[JsonMapping("RegistryJson", "$.MFShell.TaskPaneGroupStates.Group_<GroupId>", JsonListMappingMode.SingleItem)]
		public bool? Expanded { get; set; }

		/// <summary>
		/// A plain int, so 0 is its default value and EmitDefaultValue=false omits it despite
		/// IsRequired. For example, groupId 0 is not written, while groupId 3 is.
		/// </summary>
		[DataMember(Name="groupId", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", IsRequired=true, Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_Groups_GroupId")]
		public int GroupId { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TaskArea.CustomGroups
{
	/// <summary>
	/// Unlike GroupsNode, it has no key member or NameMember. Its mapping path is built from
	/// &lt;GroupName&gt; and &lt;AppGuid&gt; placeholders.
	/// </summary>
	[DataContract()]
	public class CustomGroupsNode
	{
		/// <summary>
		/// The editor default is true, but the property starts null and stays out of the output
		/// until it is set.
		/// </summary>
		[DataMember(Name="expanded", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=true, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_TaskArea_CustomGroups_Expanded")]
		[JsonMapping("RegistryJson", "$.MFShell.TaskPaneCustomGroupStates.CustomGroup_<GroupName>-<AppGuid>", JsonListMappingMode.SingleItem)]
		public bool? Expanded { get; set; } = null;
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.SearchBar
{
	/// <summary>
	/// DefaultSearchOptions is a nested, serialized node, while UserSettings is hidden and excluded
	/// from the data contract.
	/// </summary>
	[DataContract()]
	public class SearchBarNode
	{
		/// <summary>
		/// JsonConfIntegerEditor supplies an integer editor with default 1. The int? property
		/// itself stays null, and so is not written, until a value is chosen.
		/// </summary>
		[DataMember(Name="advancedSearchHierarchyDepth", EmitDefaultValue=false, Order=99)]
		[JsonConfIntegerEditor(DefaultValue=1, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_AdvancedSearchHierarchyDepth")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.AdvancedSearchHierarchyDepth", JsonListMappingMode.SingleItem)]
		public int? AdvancedSearchHierarchyDepth { get; set; }

		/// <summary>
		/// Carries no JsonMapping: the nested node's own properties hold their paths, each directly
		/// under MFShell.SearchBar.
		/// </summary>
		[DataMember(Name="defaultSearchOptions", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_DefaultSearchOptions")]
		public SearchBar.DefaultSearchOptions.DefaultSearchOptionsNode DefaultSearchOptions { get; set; }

		/// <summary>
		/// ShowNativeControls and ShowSearchButton default to true in the editor only. Null is
		/// distinct from an explicit false, which is serialized.
		/// </summary>
		[DataMember(Name="showNativeControls", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=true, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_ShowNativeControls")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.ShowNativeControls", JsonListMappingMode.SingleItem)]
		public bool? ShowNativeControls { get; set; }

		[DataMember(Name="showSearchButton", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=true, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_ShowSearchButton")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.ShowSearchButton", JsonListMappingMode.SingleItem)]
		public bool? ShowSearchButton { get; set; }

		[DataMember(Name="explicitAnyProperty", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_ExplicitAnyProperty")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.ExplicitAnyProperty", JsonListMappingMode.SingleItem)]
		public bool? ExplicitAnyProperty { get; set; }

		/// <summary>
		/// Excluded from the data contract and hidden. There is no initializer, so it is null until
		/// assigned, unlike the list properties of TaskAreaNode.
		/// </summary>
		[IgnoreDataMember()]
		[JsonConfEditor(HelpText="$$$__HelpText", Hidden=true, Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings")]
		public SearchBar.UserSettings.UserSettingsNode UserSettings { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.SearchBar.UserSettings
{
	/// <summary>
	/// Every value maps to a key directly under MFShell.SearchBar. This is the same parent used by
	/// SearchBarNode and DefaultSearchOptionsNode, so the key names of all three classes share one
	/// level.
	/// </summary>
	[DataContract()]
	public class UserSettingsNode
	{
		[DataMember(Name="extReposToSearch", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_ExtReposToSearch")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.ExtReposToSearch", JsonListMappingMode.SingleItem)]
		public string ExtReposToSearch { get; set; }

		/// <summary>
		/// Integer editor with default 0. Because the property is int?, an explicit 0 is written,
		/// while null is omitted.
		/// </summary>
		[DataMember(Name="fullTextSearchFlags", EmitDefaultValue=false, Order=99)]
		[JsonConfIntegerEditor(DefaultValue=0, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_FullTextSearchFlags")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.FullTextSearchFlags", JsonListMappingMode.SingleItem)]
		public int? FullTextSearchFlags { get; set; }

		[DataMember(Name="includeCollectionsWithDocuments", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_IncludeCollectionsWithDocuments")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.IncludeCollectionsWithDocuments", JsonListMappingMode.SingleItem)]
		public bool? IncludeCollectionsWithDocuments { get; set; }

		[DataMember(Name="objectType", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_ObjectType")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.ObjectType", JsonListMappingMode.SingleItem)]
		public string ObjectType { get; set; }

		/// <summary>
		/// The data member name is qsStrings, but the mapped key is spelled QSStrings.
		/// </summary>
		[DataMember(Name="qsStrings", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_QsStrings")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.QSStrings", JsonListMappingMode.SingleItem)]
		public string QsStrings { get; set; }

		[DataMember(Name="searchRefinementClassDropDownState", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_SearchRefinementClassDropDownState")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.SearchRefinementClassDropDownState", JsonListMappingMode.SingleItem)]
		public string SearchRefinementClassDropDownState { get; set; }

		[DataMember(Name="searchWithinThisFolder", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_UserSettings_SearchWithinThisFolder")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.SearchWithinThisFolder", JsonListMappingMode.SingleItem)]
		public bool? SearchWithinThisFolder { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.SearchBar.DefaultSearchOptions
{
	/// <summary>
	/// Holds default search options, mapped under MFShell.SearchBar alongside the other search bar
	/// keys.
	/// </summary>
	[DataContract()]
	public class DefaultSearchOptionsNode
	{
		/// <summary>
		/// The serialized name ends in Id, while the mapped key ends in ID.
		/// </summary>
		[DataMember(Name="defaultSearchOnlyObjectTypeId", EmitDefaultValue=false, Order=99)]
		[JsonConfIntegerEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyObjectTypeId")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.DefaultSearchOnlyObjectTypeID", JsonListMappingMode.SingleItem)]
		public int? DefaultSearchOnlyObjectTypeId { get; set; }

		/// <summary>
		/// Stemming defaults to true in the editor; the other two flags default to false.
		/// </summary>
		[DataMember(Name="defaultStemmingEnabled", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=true, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_DefaultSearchOptions_DefaultStemmingEnabled")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.DefaultStemmingEnabled", JsonListMappingMode.SingleItem)]
		public bool? DefaultStemmingEnabled { get; set; }

		[DataMember(Name="defaultSearchOnlyCurrentVault", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_DefaultSearchOptions_DefaultSearchOnlyCurrentVault")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.DefaultSearchOnlyCurrentVault", JsonListMappingMode.SingleItem)]
		public bool? DefaultSearchOnlyCurrentVault { get; set; }

		[DataMember(Name="defaultSearchWithinThisFolder", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_SearchBar_DefaultSearchOptions_DefaultSearchWithinThisFolder")]
		[JsonMapping("RegistryJson", "$.MFShell.SearchBar.DefaultSearchWithinThisFolder", JsonListMappingMode.SingleItem)]
		public bool? DefaultSearchWithinThisFolder { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Reports
{
	/// <summary>
	/// Holds a single flag mapped directly under MFShell rather than under a subkey.
	/// </summary>
	[DataContract()]
	public class ReportsNode
	{
		[DataMember(Name="forceReportWindowResize", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=true, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_Reports_ForceReportWindowResize")]
		[JsonMapping("RegistryJson", "$.MFShell.ForceReportWindowResize", JsonListMappingMode.SingleItem)]
		public bool? ForceReportWindowResize { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RelatedObjectsSearch
{
	/// <summary>
	/// Both flags map under MFShell.RelatedObjectsSearch and default to false in the editor.
	/// </summary>
	[DataContract()]
	public class RelatedObjectsSearchNode
	{
		[DataMember(Name="disableLookingAllObjectTypes", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_RelatedObjectsSearch_DisableLookingAllObjectTypes")]
		[JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsSearch.DisableLookingAllObjectTypes", JsonListMappingMode.SingleItem)]
		public bool? DisableLookingAllObjectTypes { get; set; }

		[DataMember(Name="disableRelevancyRanking", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(DefaultValue=false, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_RelatedObjectsSearch_DisableRelevancyRanking")]
		[JsonMapping("RegistryJson", "$.MFShell.RelatedObjectsSearch.DisableRelevancyRanking", JsonListMappingMode.SingleItem)]
		public bool? DisableRelevancyRanking { get; set; }
	}
}
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.RecentTemplatesDialog
{
	/// <summary>
	/// NameMember labels each entry by objectType. Every mapped path is built around
	/// OT&lt;objectType&gt; under Common.RecentTemplates rather than under MFShell.
	/// </summary>
	[DataContract()]
	[JsonConfEditor(NameMember="objectType")]
	public class RecentTemplatesDialogNode
	{
		/// <summary>
		/// Integer editor with default 6. A null MaxCount is left out of the output.
		/// </summary>
		[DataMember(Name="maxCount", EmitDefaultValue=false, Order=99)]
		[JsonConfIntegerEditor(DefaultValue=6, HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_RecentTemplatesDialog_MaxCount")]
		[JsonMapping("RegistryJson", "$.Common.RecentTemplates.OT<objectType>.MaxCount", JsonListMappingMode.SingleItem)]
		public int? MaxCount { get; set; }

		/// <summary>
		/// Carries the MFObjType attribute and no JsonMapping. Its serialized name objectType
		/// matches the placeholder in the sibling paths.
		/// </summary>
		[DataMember(Name="objectType", EmitDefaultValue=false, Order=99)]
		[MFObjType()]
		[JsonConfEditor(HelpText="$$$__HelpText", Label="$$$__Label", ResourceIdPrefix="Client_RecentTemplatesDialog_ObjectType")]
		public MFIdentifier ObjectType { get; set; }

		/// <summary>
		/// Excluded from the data contract and hidden, yet it still carries a JsonMapping to the
		/// Templates path under the same OT&lt;objectType&gt; key.
		/// </summary>
		[IgnoreDataMember()]
		[MFObject()]
		[JsonConfEditor(HelpText="$$$__HelpText", Hidden=true, Label="$$$__Label", ResourceIdPrefix="Client_RecentTemplatesDialog_Templates")]
		[JsonMapping("RegistryJson", "$.Common.RecentTemplates.OT<objectType>.Templates", JsonListMappingMode.SingleItem)]
		public MFIdentifier Templates { get; set; }

		/// <summary>
		/// The initializer gives each new instance its own freshly generated GUID string. The field
		/// is hidden yet required, with the editor's ClearOnCopy flag and TypeEditor guid.
		/// ArrayElementGuidMapper is attached as the value mapper for the RegistryJson mapping.
		/// </summary>
		[DataMember(Name="arrayElementGuid", EmitDefaultValue=false, Order=99)]
		[JsonConfEditor(ClearOnCopy=true, Hidden=true, IsRequired=true, TypeEditor="guid")]
		[JsonMapping("RegistryJson", "$.Common.RecentTemplates.OT<objectType>.ArrayElementGuid", JsonListMappingMode.SingleItem)]
		[JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "RegistryJson")]
		public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
	}
}
