/*
 * Combines the scanning and OCR settings. The client and server OCR nodes nest as child objects
 * without mappings of their own, while the client scanning switch maps directly to
 * $.MFServer.ScanningAndOCR.EnableClientScanning.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

using CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr.ClientOcr;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr.ServerOcr;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr
{
    [DataContract]
    public class ScanningAndOcrNode
	{
		/// <summary>
		/// This member has no JsonMapping itself, because its properties carry their own paths. A
		/// null ClientOcr is simply omitted from the serialized node.
		/// </summary>
		[DataMember(Name = "clientOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ClientOcr")]
		public ClientOcrNode ClientOcr { get; set; }

		[DataMember(Name = "enableClientScanning", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_EnableClientScanning",
			DefaultValue = true)]
		[JsonMapping(
			"ServerJson",
			"$.MFServer.ScanningAndOCR.EnableClientScanning",
			JsonListMappingMode.Default)]
		public bool? EnableClientScanning { get; set; }

		[DataMember(Name = "serverOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ServerOcr")]
		public ServerOcrNode ServerOcr { get; set; }
	}
}
