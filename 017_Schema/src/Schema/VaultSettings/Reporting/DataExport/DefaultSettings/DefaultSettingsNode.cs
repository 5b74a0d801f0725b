/*
 * Holds the server-wide data export tuning values. Each nullable property is bound by its
 * JsonMapping to a key under $.MFDataExport in the ServerJson target, and its editor attribute
 * supplies the label, help resource and declared default. Every property is nullable and has
 * EmitDefaultValue false, so a value left unset stays null and is left out of the serialized node
 * rather than being written as the editor default. All members share Order 99, so Order does not
 * fix their serialized sequence.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport.DefaultSettings
{
    [DataContract]
    public class DefaultSettingsNode
	{
		/// <summary>
		/// The data member name, the resource prefix and the JSON path each spell this setting
		/// separately, so renaming the property alone changes none of them.
		/// </summary>
		[DataMember(Name = "recordsPerIRowsetFastLoadInsertBatch", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_RecordsPerIRowsetFastLoadInsertBatch",
			DefaultValue = 100000)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.RecordsPerIRowsetFastLoadInsertBatch",
			JsonListMappingMode.Default)]
		public int? RecordsPerIRowsetFastLoadInsertBatch { get; set; }

		[DataMember(Name = "exportTimestampsAsString", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_ExportTimestampsAsString",
			DefaultValue = false)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.ExportTimestampsAsString",
			JsonListMappingMode.Default)]
		public bool? ExportTimestampsAsString { get; set; }

		/// <summary>
		/// The server path spells the suffix as UTC, while the property and data member use Utc.
		/// The path is its own string, so keep its spelling when editing either side.
		/// </summary>
		[DataMember(Name = "exportTimestampsUtc", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_ExportTimestampsUtc",
			DefaultValue = false)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.ExportTimestampsUTC",
			JsonListMappingMode.Default)]
		public bool? ExportTimestampsUtc { get; set; }

		[DataMember(Name = "maxObjectsFlushTasks", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_MaxObjectsFlushTasks",
			DefaultValue = 10)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.MaxObjectsFlushTasks",
			JsonListMappingMode.Default)]
		public int? MaxObjectsFlushTasks { get; set; }

		[DataMember(Name = "maxStringLength", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_MaxStringLength",
			DefaultValue = 4000)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.MaxStringLength",
			JsonListMappingMode.Default)]
		public int? MaxStringLength { get; set; }

		/// <summary>
		/// The path writes No64bitIntegers with a lower-case b, unlike the property and the data
		/// member name.
		/// </summary>
		[DataMember(Name = "no64BitIntegers", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_No64BitIntegers",
			DefaultValue = false)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.No64bitIntegers",
			JsonListMappingMode.Default)]
		public bool? No64BitIntegers { get; set; }

		/// <summary>
		/// This and the next member are distinct batch sizes, with declared defaults of 1000 and
		/// 5000. Their names and paths differ only by the word Data, so check the path when copying
		/// one to make the other.
		/// </summary>
		[DataMember(Name = "objectsDataRetrievalBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_ObjectsDataRetrievalBatchSize",
			DefaultValue = 1000)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.ObjectsDataRetrievalBatchSize",
			JsonListMappingMode.Default)]
		public int? ObjectsDataRetrievalBatchSize { get; set; }

		[DataMember(Name = "objectsRetrievalBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_ObjectsRetrievalBatchSize",
			DefaultValue = 5000)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.ObjectsRetrievalBatchSize",
			JsonListMappingMode.Default)]
		public int? ObjectsRetrievalBatchSize { get; set; }

		/// <summary>
		/// The declared default of 25000 is 25 times the 1000 object data batch default and 5 times
		/// the 5000 objects batch default.
		/// </summary>
		[DataMember(Name = "objectsThresholdForFlushing", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_ObjectsThresholdForFlushing",
			DefaultValue = 25000)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.ObjectsThresholdForFlushing",
			JsonListMappingMode.Default)]
		public int? ObjectsThresholdForFlushing { get; set; }

		/// <summary>
		/// This is the only boolean in this node whose declared default is true. A null value still
		/// serializes as absent, not as true.
		/// </summary>
		[DataMember(Name = "tryCreateConstraints", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_TryCreateConstraints",
			DefaultValue = true)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.TryCreateConstraints",
			JsonListMappingMode.Default)]
		public bool? TryCreateConstraints { get; set; }

		/// <summary>
		/// The integer editor declares a default of 200. Together with MaxObjectsFlushTasks, whose
		/// default is 10, this is one of the two settings tied to objects flush tasks.
		/// </summary>
		[DataMember(Name = "millisecondsToWaitForObjectsFlushTasks", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings_MillisecondsToWaitForObjectsFlushTasks",
			DefaultValue = 200)]
		[JsonMapping(
			"ServerJson",
			"$.MFDataExport.MillisecondsToWaitForObjectsFlushTasks",
			JsonListMappingMode.Default)]
		public int? MillisecondsToWaitForObjectsFlushTasks { get; set; }
	}
}
