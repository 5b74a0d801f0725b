/*
 * Holds the single server OCR switch, mapped to $.MFServer.ScanningAndOCR.EnableServerOCR with a
 * declared default of true. While it is null, the member is omitted from serialized output rather
 * than written as true.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ScanningAndOcr.ServerOcr
{
    [DataContract]
    public class ServerOcrNode
	{
		[DataMember(Name = "enableServerOcr", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ScanningAndOcr_ServerOcr_EnableServerOcr",
			DefaultValue = true)]
		[JsonMapping(
			"ServerJson",
			"$.MFServer.ScanningAndOCR.EnableServerOCR",
			JsonListMappingMode.Default)]
		public bool? EnableServerOcr { get; set; }
	}
}
