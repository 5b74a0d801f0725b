/*
 * Describes one persistent content entry of an application dashboard. Its appGuid and dashboard
 * values appear as tokens in the registry paths that Size, Visibility and ArrayElementGuid map to.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Applications.PersistentContent
{
	/// <summary>
	/// NameMember points the editor at the name data member, so each entry in a list is labelled by
	/// its Name value.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "name")]
	public class PersistentContentNode
	{
		/// <summary>
		/// This is required, and its data member name appGuid is the token used in the mapped
		/// registry paths below; a null value is omitted when serialized.
		/// </summary>
		[DataMember(Name = "appGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent_AppGuid", IsRequired = true)]
		public string AppGuid { get; set; }

		[DataMember(Name = "name", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent_Name")]
		public string Name { get; set; }

		[DataMember(Name = "dashboard", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent_Dashboard", IsRequired = true)]
		public string Dashboard { get; set; }

		/// <summary>
		/// The editor offers 0 as the default, but the property stays null until it is set, and
		/// null is omitted from the output.
		/// </summary>
		[DataMember(Name = "size", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent_Size", DefaultValue = 0)]
		[JsonMapping("RegistryJson", "$.Common.PersistentContent.<appGuid>-<dashboard>.Size")]
		public int? Size { get; set; }

		[DataMember(Name = "visibility", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent_Visibility")]
		[JsonMapping("RegistryJson", "$.Common.PersistentContent.<appGuid>-<dashboard>.Visibility")]
		public bool? Visibility { get; set; }

		/// <summary>
		/// Each new instance gets its own GUID string. The field is hidden and required,
		/// ClearOnCopy applies to copied entries, and its registry value passes through
		/// ArrayElementGuidMapper.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[JsonMapping("RegistryJson", "$.Common.PersistentContent.<appGuid>-<dashboard>.ArrayElementGuid")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), "RegistryJson")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
