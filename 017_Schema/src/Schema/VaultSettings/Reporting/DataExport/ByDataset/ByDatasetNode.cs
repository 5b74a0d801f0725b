/*
 * Describes one dataset entry of the data export settings; each property maps through a [*] path
 * into an element of $.MFDataExport.Datasets in ServerJson, with the same mapper applied to each
 * array item. Name is required and is the member named as NameMember for the editor. All tuning
 * values are nullable with no editor defaults, so anything left unset is omitted rather than
 * written as 0 or false. A hidden ArrayElementGuid, filled with a new GUID string for each new
 * instance, is mapped through ArrayElementGuidMapper.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport.ByDataset
{
    /// <summary>
    /// NameMember refers to the data member name 'name', not the C# property Name. Order 1 on Name
    /// puts it ahead of every Order 99 member, and those follow in alphabetical order of their data
    /// member names.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "name")]
    public class ByDatasetNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "name", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_Name",
         IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].Name",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public string Name { get; set; }

        /// <summary>
        /// No default, Min or Max, unlike most integer options in this schema, so the editor places
        /// no range on this batch size.
        /// </summary>
        [DataMember(Name = "recordsPerIRowsetFastLoadInsertBatch", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_RecordsPerIRowsetFastLoadInsertBatch")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].RecordsPerIRowsetFastLoadInsertBatch",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? RecordsPerIRowsetFastLoadInsertBatch { get; set; }

        /// <summary>
        /// With nullable booleans, false is written and only null is omitted, so an explicit false
        /// can be told apart from unset.
        /// </summary>
        [DataMember(Name = "exportTimestampsAsString", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_ExportTimestampsAsString")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ExportTimestampsAsString",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? ExportTimestampsAsString { get; set; }

        /// <summary>
        /// The server path spells ExportTimestampsUTC with a capital UTC, while the property and
        /// data member use Utc; the names are independent, so keep the path spelling when renaming
        /// either.
        /// </summary>
        [DataMember(Name = "exportTimestampsUtc", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_ExportTimestampsUtc")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ExportTimestampsUTC",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? ExportTimestampsUtc { get; set; }

        /// <summary>
        /// A nullable count with no default or bounds; unset means omitted, not 0.
        /// </summary>
        [DataMember(Name = "maxObjectsFlushTasks", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_MaxObjectsFlushTasks")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].MaxObjectsFlushTasks",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? MaxObjectsFlushTasks { get; set; }

        [DataMember(Name = "maxStringLength", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_MaxStringLength")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].MaxStringLength",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? MaxStringLength { get; set; }

        /// <summary>
        /// The path uses No64bitIntegers with a lowercase b, which differs from the No64BitIntegers
        /// property and the no64BitIntegers data member.
        /// </summary>
        [DataMember(Name = "no64BitIntegers", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_No64BitIntegers")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].No64bitIntegers",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? No64BitIntegers { get; set; }

        /// <summary>
        /// ObjectsDataRetrievalBatchSize and the next member, ObjectsRetrievalBatchSize, differ
        /// only by Data and map to separate keys, so take care not to swap their ResourceIdPrefix
        /// or path.
        /// </summary>
        [DataMember(Name = "objectsDataRetrievalBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_ObjectsDataRetrievalBatchSize")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ObjectsDataRetrievalBatchSize",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ObjectsDataRetrievalBatchSize { get; set; }

        [DataMember(Name = "objectsRetrievalBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_ObjectsRetrievalBatchSize")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ObjectsRetrievalBatchSize",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ObjectsRetrievalBatchSize { get; set; }

        /// <summary>
        /// Nullable, so an unset threshold is omitted and not written as 0.
        /// </summary>
        [DataMember(Name = "objectsThresholdForFlushing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_ObjectsThresholdForFlushing")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ObjectsThresholdForFlushing",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ObjectsThresholdForFlushing { get; set; }

        /// <summary>
        /// Under the alphabetical rule for equal Order values, tryCreateConstraints is written last
        /// and arrayElementGuid first after name.
        /// </summary>
        [DataMember(Name = "tryCreateConstraints", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_TryCreateConstraints")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].TryCreateConstraints",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? TryCreateConstraints { get; set; }

        /// <summary>
        /// Wait time in milliseconds, with no default. The ArrayElementGuid after the mapping block
        /// is hidden and required, and its initializer gives each new instance a fresh GUID string,
        /// so entries created in code get distinct values; ClearOnCopy is set on its editor, and
        /// ArrayElementGuidMapper handles its value for the ServerJson target.
        /// </summary>
        [DataMember(Name = "millisecondsToWaitForObjectsFlushTasks", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Reporting_DataExport_ByDataset_MillisecondsToWaitForObjectsFlushTasks")]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].MillisecondsToWaitForObjectsFlushTasks",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? MillisecondsToWaitForObjectsFlushTasks { get; set; }

        // JSON mapping - END

        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFDataExport.Datasets[*].ArrayElementGuid",
                JsonListMappingMode.SameMapperForEachArrayItem)]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
