/*
 * Describes the query options for one level of one view, as one element of a per-level list in the
 * editor. Each member maps to a field of $.MFServer.ViewOptions.Views[*].Levels[*], so an
 * element's values land in the matching level entry of the matching view. The editor names each
 * element by its level number, and a hidden GUID, created per new instance and mapped through
 * ArrayElementGuidMapper, is kept with the other fields.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel
{
	using System;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	[MFiles.VAF.Configuration.JsonConfEditorAttribute(NameMember = "level")]
	public class ByLevelNode
	{
		
		/// <summary>
		/// Required in the editor and also the element's display name through NameMember = "level";
		/// Order 1 serializes it ahead of the members with Order 99.
		/// </summary>
		[DataMember(Name = "level", EmitDefaultValue = false, Order = 1)]
		[MFiles.VAF.Configuration.JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_Level", IsRequired = true)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].Level")]
		public System.Nullable<int> Level
		{
			get;
			set;
		}
		
		/// <summary>
		/// UseOption is a non-nullable enum, so with EmitDefaultValue = false a value equal to the
		/// enum's zero value is left out of the JSON, and a missing member reads back as that zero
		/// value. The same holds for every UseOption, FolderListingMethod and
		/// LatestVersionSearchMode member below.
		/// </summary>
		[DataMember(Name = "aclForDvJoinType", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_AclForDvJoinType", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].ACLForDVJoinType")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption AclForDvJoinType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nullable, so only an unset count is omitted; an explicit 0, which is also the editor
		/// default, is still written.
		/// </summary>
		[DataMember(Name = "optionFastNCount", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionFastNCount", DefaultValue = 0)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionFastNCount")]
		public System.Nullable<int> OptionFastNCount
		{
			get;
			set;
		}
		
		/// <summary>
		/// Carries DefaultValue = UseOption.Unknown, like the other UseOption members in this
		/// class.
		/// </summary>
		[DataMember(Name = "optionFastN", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionFastN", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionFastN")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption OptionFastN
		{
			get;
			set;
		}
		
		/// <summary>
		/// Unlike the UseOption members, this enum member gives no DefaultValue to its editor.
		/// </summary>
		[DataMember(Name = "folderListingMethod", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_FolderListingMethod")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].FolderListingMethod")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.FolderListingMethod FolderListingMethod
		{
			get;
			set;
		}
		
		/// <summary>
		/// No DefaultValue is given here either, so only the enum's zero value counts as its
		/// serialization default.
		/// </summary>
		[DataMember(Name = "latestVersionSearchMode", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_LatestVersionSearchMode")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].LatestVersionSearchMode")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.LatestVersionSearchMode LatestVersionSearchMode
		{
			get;
			set;
		}
		
		[DataMember(Name = "optionLoopJoin", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionLoopJoin", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionLoopJoin")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption OptionLoopJoin
		{
			get;
			set;
		}
		
		/// <summary>
		/// The member name uses "Dop" while the server field is "OptionMaxDoPNCount"; the
		/// JsonMapping path, not the member name, decides the server field, so both strings must
		/// stay as they are.
		/// </summary>
		[DataMember(Name = "optionMaxDopNCount", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionMaxDopNCount", DefaultValue = 0)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionMaxDoPNCount")]
		public System.Nullable<int> OptionMaxDopNCount
		{
			get;
			set;
		}
		
		/// <summary>
		/// The same casing split applies here: "optionMaxDopN" in the editor and "OptionMaxDoPN" on
		/// the server.
		/// </summary>
		[DataMember(Name = "optionMaxDopN", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionMaxDopN", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionMaxDoPN")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption OptionMaxDopN
		{
			get;
			set;
		}
		
		[DataMember(Name = "optionOptimizeFolderParamForUnknown", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionOptimizeFolderParamForUnknown", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionOptimizeFolderParamForUnknown")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption OptionOptimizeFolderParamForUnknown
		{
			get;
			set;
		}
		
		/// <summary>
		/// Defaults to UseOption.Unknown in the editor, and the enum's zero value is omitted when
		/// serialized.
		/// </summary>
		[DataMember(Name = "optionRecompile", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_OptionRecompile", DefaultValue = UseOption.Unknown)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].OptionRecompile")]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView.ByLevel.UseOption OptionRecompile
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nullable bool, so an explicit false is written while only null is omitted, even though
		/// false is the editor default.
		/// </summary>
		[DataMember(Name = "intermediateViewLevelSimplifications", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel_IntermediateViewLevelSimplifications", DefaultValue = false)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].IntermediateViewLevelSimplifications")]
		public System.Nullable<bool> IntermediateViewLevelSimplifications
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each new instance gets a fresh GUID string in the default 36-character hyphenated form.
		/// The hidden guid editor marks it required and ClearOnCopy, and the server-side value
		/// passes through ArrayElementGuidMapper as well as the Levels[*] path.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute( TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[CyviRel.VaultSettingsManager.JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "ServerJson")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ViewOptions.Views[*].Levels[*].ArrayElementGuid")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
