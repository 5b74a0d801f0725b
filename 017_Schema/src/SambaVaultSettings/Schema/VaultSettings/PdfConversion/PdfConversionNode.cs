/*
 * Groups the PDF converter settings into one converter-wide integer plus one child node per source
 * format: e-mail, Excel, image, PDF, PowerPoint, Visio and Word. The converter-wide value maps to
 * $.MFServer.PDFConverter in the server JSON, and each child's properties map to paths below that
 * same object. Every member has EmitDefaultValue = false, so a null child or value is omitted when
 * serialized. The unload limit and five of the child nodes restrict changes to the
 * system-administrator level.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Word;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Visio;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.PowerPoint;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Pdf;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Image;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Excel;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Email;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion
{
	[DataContract]
	public class PdfConversionNode
	{
		/// <summary>
		/// 52428800 bytes is 50 × 1024 × 1024, five times the 10485760 default of each per-format
		/// source size limit.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "converterUnloadLimitInBytes")]
		[JsonConfIntegerEditor(
			 Label = "$$$__Label",
			 HelpText = "$$$__HelpText",
			 ResourceIdPrefix = "PdfConversion_ConverterUnloadLimitInBytes",
			 DefaultValue = 52428800,
			 Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.ConverterUnloadLimitInBytes")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public int? ConverterUnloadLimitInBytes { get; set; }

		/// <summary>
		/// Child nodes have no editor default and no JSON mapping of their own. A null node leaves
		/// the whole e-mail section out of the serialized data.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "email")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Email"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public EmailNode Email { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "excel")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Excel"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public ExcelNode Excel { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "image")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Image"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public ImageNode Image { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "pdf")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Pdf"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public PdfNode Pdf { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "powerPoint")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_PowerPoint"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public PowerPointNode PowerPoint { get; set; }

		/// <summary>
		/// Unlike the five children above, the Visio and Word nodes carry no Security attribute.
		/// Some properties inside them set their own system-administrator restriction instead.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "visio")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Visio"
		)]
		public VisioNode Visio { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "word")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word"
		)]
		public WordNode Word { get; set; }
	}
}
