/*
 * Holds the e-mail section of the PDF converter settings as one optional integer, shown in the
 * configuration editor and mapped to the server JSON path below.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Email
{
	[DataContract]
	public class EmailNode
	{
		/// <summary>
		/// A null value is left out of the serialized data; the editor default of 10485760 bytes is
		/// 10 × 1024 × 1024.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Email_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Email.MaxSourceFileSizeInBytes")]
		public int? MaxSourceFileSizeInBytes { get; set; }
	}
}
