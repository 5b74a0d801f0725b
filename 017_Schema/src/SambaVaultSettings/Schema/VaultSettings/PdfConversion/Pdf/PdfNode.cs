/*
 * Holds the PDF section of the PDF converter settings: a flag for keeping the PDF/A conversion log
 * and a source size limit. Both map under PDFConverter.PDF in the server JSON.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Pdf
{
	[DataContract]
	public class PdfNode
	{
		/// <summary>
		/// A nullable bool lets null mean unset, and EmitDefaultValue = false then omits it from
		/// the serialized data. The default shown in the editor is false.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "keepPdfaConversionLogFile")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Pdf_KeepPdfaConversionLogFile",
			DefaultValue = false
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.PDF.KeepPDFAConversionLogFile")]
		public bool? KeepPdfaConversionLogFile { get; set; }

		/// <summary>
		/// The editor default is 10485760 bytes (10 × 1024 × 1024), with a lower bound of 0.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Pdf_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.PDF.MaxSourceFileSizeInBytes")]
		public int? MaxSourceFileSizeInBytes { get; set; }
	}
}
