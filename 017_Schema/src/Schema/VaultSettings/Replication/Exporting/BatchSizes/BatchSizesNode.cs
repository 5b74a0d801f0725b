/*
 * Holds six optional batch sizes for archive export. Each property carries three attributes: a
 * DataMember that names its camelCase JSON key, an integer editor attribute that gives its
 * default, and a JsonMapping that points to a flat key under $.MFServer for the ServerJson target.
 * The nullable ints stay null until set, and because EmitDefaultValue is false a null is left out
 * of serialized output instead of being written as the editor default.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Exporting.BatchSizes
{
	[DataContract]
	public class BatchSizesNode
	{
		/// <summary>
		/// The editor default of 1000 is only attribute metadata; the property itself stays null
		/// until something assigns it. Every member shares Order 99, so Order does not rank them
		/// against one another.
		/// </summary>
		[DataMember(Name = "archiveObjectsBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_ArchiveObjectsBatchSize", DefaultValue = 1000)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveObjectsBatchSize")]
		public int? ArchiveObjectsBatchSize { get; set; }
		[DataMember(Name = "archiveOldVersionsBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_ArchiveOldVersionsBatchSize", DefaultValue = 1000)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveOldVersionsBatchSize")]
		public int? ArchiveOldVersionsBatchSize { get; set; }
		/// <summary>
		/// The two archive batch sizes above default to 1000, while this size and the three below
		/// default to 100.
		/// </summary>
		[DataMember(Name = "destroyObjectsUponArchivingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_DestroyObjectsUponArchivingBatchSize", DefaultValue = 100)]
		[JsonMapping("ServerJson", "$.MFServer.DestroyObjectsUponArchivingBatchSize")]
		public int? DestroyObjectsUponArchivingBatchSize { get; set; }
		[DataMember(Name = "destroyOldVersionsUponArchivingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_DestroyOldVersionsUponArchivingBatchSize", DefaultValue = 100)]
		[JsonMapping("ServerJson", "$.MFServer.DestroyOldVersionsUponArchivingBatchSize")]
		public int? DestroyOldVersionsUponArchivingBatchSize { get; set; }
		[DataMember(Name = "logUponArchivingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_LogUponArchivingBatchSize", DefaultValue = 100)]
		[JsonMapping("ServerJson", "$.MFServer.LogUponArchivingBatchSize")]
		public int? LogUponArchivingBatchSize { get; set; }
		/// <summary>
		/// The mapped key spells MFA in capitals while the property and DataMember name use Mfa, so
		/// a rename must keep the path string exactly as written.
		/// </summary>
		[DataMember(Name = "resetMfaUponArchivingBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes_ResetMfaUponArchivingBatchSize", DefaultValue = 100)]
		[JsonMapping("ServerJson", "$.MFServer.ResetMFAUponArchivingBatchSize")]
		public int? ResetMfaUponArchivingBatchSize { get; set; }
	}
}
