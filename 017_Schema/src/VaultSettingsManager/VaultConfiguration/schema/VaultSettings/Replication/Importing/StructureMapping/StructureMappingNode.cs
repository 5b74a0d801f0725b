using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.StructureMapping.PreferAliasOverGuid;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.StructureMapping 
{
	/// <example><![CDATA[
	///	"structureMapping": {
	///		"metadataStructureMappingWithAlias": true,
	///		"metadataStructureMappingWithIdAndName": true,
	///		"metadataStructureMappingWithName": false,
	///		"preferAliasOverGuid": null
	///	}
	/// ]]></example>
	[DataContract]
	public class StructureMappingNode
	{
		/// <summary>
		/// Defines whether the metadata structure is mapped by using aliases.
		/// </summary>
		[DataMember(Name = "metadataStructureMappingWithAlias", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_MetadataStructureMappingWithAlias", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.MetadataStructureMappingWithAlias")]
		public bool? MetadataStructureMappingWithAlias { get; set; }

		/// <summary>
		/// Defines whether the metadata structure is mapped by using aliases, IDs, and names (in this order).
		/// </summary>
		[DataMember(Name = "metadataStructureMappingWithIdAndName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_MetadataStructureMappingWithIdAndName", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.MetadataStructureMappingWithIdAndName")]
		public bool? MetadataStructureMappingWithIdAndName { get; set; }

		/// <summary>
		/// Defines whether the metadata structure is mapped by using names.
		/// </summary>
		[DataMember(Name = "metadataStructureMappingWithName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_MetadataStructureMappingWithName", DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.MetadataStructureMappingWithName")]
		public bool? MetadataStructureMappingWithName { get; set; }

		[DataMember(Name = "preferAliasOverGuid", EmitDefaultValue = false, Order = 100)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping_PreferAliasOverGuid")]
		public PreferAliasOverGuidNode PreferAliasOverGuid { get; set; } = null;
	}
}
