/*
 * Holds the Visio section of the PDF converter settings: two optional flags and a source size
 * limit. Each maps to its own property under PDFConverter.Visio in the server JSON, and a null
 * value is left out when serialized.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Visio
{
	[DataContract]
	public class VisioNode
	{
		/// <summary>
		/// The editor default is false. The JSON key spells PDF in capitals while the serialized
		/// data member name does not.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "alignPdfDocumentPageSize")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Visio_AlignPdfDocumentPageSize",
			DefaultValue = false
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Visio.AlignPDFDocumentPageSize")]
		public bool? AlignPdfDocumentPageSize { get; set; }

		/// <summary>
		/// The editor default is true, so an unset value is presented as enabled.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "foregroundPagesOnly")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Visio_ForegroundPagesOnly",
			DefaultValue = true
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Visio.ForegroundPagesOnly")]
		public bool? ForegroundPagesOnly { get; set; }

		/// <summary>
		/// Only this Visio setting restricts changes to system administrators; the two flags above
		/// have no Security attribute.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Visio_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Visio.MaxSourceFileSizeInBytes")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public int? MaxSourceFileSizeInBytes { get; set; }
	}
}
