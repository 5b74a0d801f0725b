/*
 * Describes the client-side OCR options: two nullable switches and a list of file extensions. Each
 * is mapped by JsonMapping to a key under $.MFServer.ScanningAndOCR in the ServerJson target.
 * Switches left unset stay null and are dropped on serialization.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr.ClientOcr
{
    [DataContract]
    public class ClientOcrNode
	{
		[DataMember(Name = "enableClientOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ClientOcr_EnableClientOcr",
			DefaultValue = true)]
		[JsonMapping(
			"ServerJson",
			"$.MFServer.ScanningAndOCR.EnableClientOCR",
			JsonListMappingMode.Default)]
		public bool? EnableClientOcr { get; set; }

		[DataMember(Name = "useHyperCompressionForClientOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ClientOcr_UseHyperCompressionForClientOcr",
			DefaultValue = true)]
		[JsonMapping(
			"ServerJson",
			"$.MFServer.ScanningAndOCR.UseHyperCompressionForClientOCR",
			JsonListMappingMode.Default)]
		public bool? UseHyperCompressionForClientOcr { get; set; }

		/// <summary>
		/// The list is created empty and has a private setter, so entries are added to it rather
		/// than replacing it. The editor labels each item with the ChildLabel resource, and
		/// JsonListMappingMode.Default governs how the list maps to FileExtsForOCR.
		/// </summary>
		[DataMember(Name = "fileExtsForOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ClientOcr_FileExtsForOcr")]
		[JsonMapping(
			"ServerJson",
			"$.MFServer.ScanningAndOCR.FileExtsForOCR",
			JsonListMappingMode.Default)]
		public List<string> FileExtsForOcr { get; private set; } = new List<string>();
	}
}
