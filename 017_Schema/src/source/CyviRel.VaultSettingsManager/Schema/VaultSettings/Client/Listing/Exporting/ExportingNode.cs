/*
 * Holds two nullable flags for exported file names, each mapped to its own MFShell key in
 * RegistryJson.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Exporting
{


	[DataContract]
	public class ExportingNode
	{

		/// <summary>
		/// Neither flag gives the editor a DefaultValue, so both start null and are omitted from
		/// output until set. This path spells ID in capitals.
		/// </summary>
		[DataMember(Name = "appendIdToExportedFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Exporting_AppendIdToExportedFiles")]
		[JsonMapping("RegistryJson", "$.MFShell.AppendIDToExportedFiles")]
		public bool? AppendIdToExportedFiles { get; set; }

		[DataMember(Name = "appendVersionToExportedFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Exporting_AppendVersionToExportedFiles")]
		[JsonMapping("RegistryJson", "$.MFShell.AppendVersionToExportedFiles")]
		public bool? AppendVersionToExportedFiles { get; set; }
	}
}
