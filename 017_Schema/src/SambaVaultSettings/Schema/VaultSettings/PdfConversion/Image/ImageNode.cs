/*
 * Holds the image section of the PDF converter settings as one optional size limit mapped into the
 * server JSON.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Image
{
	[DataContract]
	public class ImageNode
	{
		/// <summary>
		/// The default of 10485760 bytes is 10 × 1024 × 1024. Min = 0 sets the editor's lower
		/// bound, so negative sizes fall below it.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Image_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Image.MaxSourceFileSizeInBytes")]
		public int? MaxSourceFileSizeInBytes { get; set; }
	}
}
