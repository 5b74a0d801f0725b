using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.FileMonitor
{
	/// <summary>
	/// JSON Node definition for File Monitor Settings
	/// <para> Contains folowing sections:
	/// - Server Json:
	///		- MFServer/ExternalFileMonitor
	///		- MFServer/MailSource
	///		- MFServer/FileMonitor
	///	- Page: Vault/Setting/External Sources/File Monitor
	/// </para>
	/// </summary>
	[DataContract]
	public class FileMonitorNode
	{
		/// <summary>
		/// JSON Node definition for Deletable File Suffixes
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/DeleteFileWithoutSuffix
		///</para>
		/// </summary>
		[DataMember(Name = "deleteFileWithoutSuffix", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(DeleteFileWithoutSuffix))]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.DeleteFileWithoutSuffix")]
		public string DeleteFileWithoutSuffix
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Email Read Attempts
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/MaxMailImportRecoveryCount
		///</para>
		/// </summary>
		[DataMember(Name = "maxMailImportRecoveryCount", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(MaxMailImportRecoveryCount), DefaultValue = 5, Min = 0)]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.MaxMailImportRecoveryCount")]
		public int? MaxMailImportRecoveryCount
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Include body structure with email attachments
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/MailSource/IncludeBodyStructure
		///</para>
		/// </summary>
		[DataMember(Name = "includeBodyStructure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(IncludeBodyStructure), DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.MailSource.IncludeBodyStructure")]
		public bool? IncludeBodyStructure
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Date locale id (LCID)
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/DateLocaleLCID
		///</para>
		/// </summary>
		[DataMember(Name = "dateLocaleId", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(DateLocaleId))]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.DateLocaleLCID")]
		public int? DateLocaleId
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Batch size and parallelism
		/// _Max documents per batch_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/MaxDocCreationsInBatch
		///</para>
		/// </summary>
		[DataMember(Name = "maxDocCreationsInBatch", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(MaxDocCreationsInBatch), DefaultValue = 100, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.MaxDocCreationsInBatch")]
		public int? MaxDocCreationsInBatch
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Batch size and parallelism
		/// _Max OCR&apos;s per batch_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/MaxOCROperationsInBatch
		///</para>
		/// </summary>
		[DataMember(Name = "maxOcrOperationsInBatch", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(MaxOcrOperationsInBatch), DefaultValue = 3, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.MaxOCROperationsInBatch")]
		public int? MaxOcrOperationsInBatch
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Temp file management
		/// _Keep processed email temp file_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/PreserveProcessedEmailTempFiles
		///</para>
		/// </summary>
		[DataMember(Name = "preserveProcessedEmailTempFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(PreserveProcessedEmailTempFiles), DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.PreserveProcessedEmailTempFiles")]
		public bool? PreserveProcessedEmailTempFiles
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Temp file management
		/// _Keep failed email temp file_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/PreserveFailedEmailTempFiles
		///</para>
		/// </summary>
		[DataMember(Name = "preserveFailedEmailTempFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(PreserveFailedEmailTempFiles), DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.PreserveFailedEmailTempFiles")]
		public bool? PreserveFailedEmailTempFiles
		{ get; set; }

		/// <summary>
		/// JSON Node definition for OCR XMLs
		/// _Use XMLs without suffix_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/UseXMLFileWithoutSuffix
		///</para>
		/// </summary>
		[DataMember(Name = "useXmlFileWithoutSuffix", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(UseXmlFileWithoutSuffix), DefaultValue = "_001_OCR")]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.UseXMLFileWithoutSuffix")]
		public string UseXmlFileWithoutSuffix
		{ get; set; }

		/// <summary>
		/// JSON Node definition for OCR XMLs
		/// _Use XMLs with suffix_
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/ExternalFileMonitor/UseXMLFileWithSuffix
		///</para>
		/// </summary>
		[DataMember(Name = "useXmlFileWithSuffix", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(UseXmlFileWithSuffix), DefaultValue = "-inf")]
		[JsonMapping("ServerJson", "$.MFServer.ExternalFileMonitor.UseXMLFileWithSuffix")]
		public string UseXmlFileWithSuffix
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Duplication Detection
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/FileMonitor/DuplicationDetectionEnable
		/// - jSonKey: MFServer/FileMonitor/DuplicationDetectionFileSourceSet
		///</para>
		/// </summary>
		[DataMember(Name = "duplicationDetection", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(DuplicationDetection))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public Schema.VaultSettings.ExternalSources.FileMonitor.DuplicationDetection.DuplicationDetection DuplicationDetection
		{ get; set; }

	}
}
