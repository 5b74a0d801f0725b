/*
 * Holds the Excel section of the PDF converter settings as two optional integers. Each is shown in
 * the configuration editor and mapped to its own property under PDFConverter.Excel in the server
 * JSON.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Excel
{
	[DataContract]
	public class ExcelNode
	{
		/// <summary>
		/// The editor's lower bound here is 10, not the 0 used by the size limits. A null value is
		/// omitted when serialized because EmitDefaultValue is false.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "calculationStackSize")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Excel_CalculationStackSize",
			DefaultValue = 30,
			Min = 10
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Excel.CalculationStackSize")]
		public int? CalculationStackSize { get; set; }

		/// <summary>
		/// The default of 10485760 bytes equals 10 × 1024 × 1024, the same limit the other format
		/// nodes use.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Excel_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Excel.MaxSourceFileSizeInBytes")]
		public int? MaxSourceFileSizeInBytes { get; set; }
	}
}
