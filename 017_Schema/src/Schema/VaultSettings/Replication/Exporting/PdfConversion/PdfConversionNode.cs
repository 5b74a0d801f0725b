/*
 * Groups two PDF conversion settings for archive export: a flag that defaults to true and a
 * timeout in seconds that defaults to 120. Each maps to a flat $.MFServer key in ServerJson rather
 * than to a nested path.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Exporting.PdfConversion
{
	[DataContract]
	public class PdfConversionNode
	{
		[DataMember(Name = "archiveBypassMaximumFileSizeCheckInPdfaConversion", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_PdfConversion_ArchiveBypassMaximumFileSizeCheckInPdfaConversion", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveBypassMaximumFileSizeCheckInPDFAConversion")]
		public bool? ArchiveBypassMaximumFileSizeCheckInPdfaConversion { get; set; }
		/// <summary>
		/// Only this member is limited to SystemAdmin. A null timeout is left out of output instead
		/// of being written as 120.
		/// </summary>
		[DataMember(Name = "archivePdfConversionTimeoutInSeconds", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_PdfConversion_ArchivePdfConversionTimeoutInSeconds", DefaultValue = 120)]
		[JsonMapping("ServerJson", "$.MFServer.ArchivePDFConversionTimeoutInSeconds")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public int? ArchivePdfConversionTimeoutInSeconds { get; set; }
	}
}
