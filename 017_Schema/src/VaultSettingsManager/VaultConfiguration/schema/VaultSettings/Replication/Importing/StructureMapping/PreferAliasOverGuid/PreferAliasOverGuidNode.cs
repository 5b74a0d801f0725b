/*
 * Holds seven import settings, one per kind of vault structure element: class, class group, user,
 * user group, workflow, state and state transition. Each setting chooses a
 * PreferAliasOverGuidBehavior. Every property follows the same pattern: it is serialized under its
 * own name and shown in the configuration editor with a resource prefix ending in its element
 * kind. In the ServerJson mapping, it is bound to a same-named key directly under $.MFServer. The
 * node holds no logic, so adding an element kind means copying one property block and giving its
 * DataMember name, resource prefix and mapping path the new suffix.
 */
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.StructureMapping.PreferAliasOverGuid
{
	/// <example><![CDATA[
	///	"PreferAliasOverGuid": {
	///		"PreferAliasOverGuidForClass": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForClassGroup": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForUser": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForUserGroup": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForWorkflow": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForState": "MappingAndHarmonization",
	///		"PreferAliasOverGuidForStateTransition": "MappingAndHarmonization"
	///	}
	/// ]]></example>
	[DataContract]
	public class PreferAliasOverGuidNode
	{
		/// <summary>
		/// The editor's DefaultValue is MappingAndHarmonization, but the C# property starts at the
		/// enum's zero value, so the two agree only if MappingAndHarmonization is zero. With
		/// EmitDefaultValue false, whichever member is zero is not written during serialization.
		/// Reading that output back therefore yields zero again rather than the editor default.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForClass", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClass", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForClass")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForClass { get; set; }

		/// <summary>
		/// Class groups follow the same zero-value and omission rules as the class setting above.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForClassGroup", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClassGroup", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForClassGroup")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForClassGroup { get; set; }

		/// <summary>
		/// The same pattern applied to users; its DataMember name, resource suffix and ServerJson
		/// key all end in ForUser.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForUser", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUser", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForUser")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForUser { get; set; }

		/// <summary>
		/// User groups have a key separate from users, so the two can be configured independently.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForUserGroup", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUserGroup", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForUserGroup")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForUserGroup { get; set; }

		/// <summary>
		/// Workflows use the same default and the same omission of the zero value.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForWorkflow", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForWorkflow", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForWorkflow")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForWorkflow { get; set; }

		/// <summary>
		/// States have their own key, separate from the state transition setting below.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForState", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForState", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForState")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForState { get; set; }

		/// <summary>
		/// Last of the seven settings; state transitions can be set to a different behavior from
		/// states.
		/// </summary>
		[DataMember(Name = "PreferAliasOverGuidForStateTransition", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition", DefaultValue = PreferAliasOverGuidBehavior.MappingAndHarmonization)]
		[JsonMapping("ServerJson", "$.MFServer.PreferAliasOverGuidForStateTransition")]
		public PreferAliasOverGuidBehavior PreferAliasOverGuidForStateTransition { get; set; }
	}
}
