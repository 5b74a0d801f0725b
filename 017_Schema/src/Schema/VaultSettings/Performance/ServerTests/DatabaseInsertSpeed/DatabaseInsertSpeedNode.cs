/*
 * Holds one database insert threshold in milliseconds, default 6000, mapped to
 * $.MFServer.ServerPerformanceMeasurementThreshold2InMillisec in ServerJson.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests.DatabaseInsertSpeed
{
    /// <summary>
    /// The value is nullable, so leaving it unset emits nothing instead of 0; no Min is set, so the
    /// editor has no lower bound here, and the 6000 ms default is 6 seconds.
    /// </summary>
    [DataContract]
    public class DatabaseInsertSpeedNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "serverPerformanceMeasurementThreshold2InMillisec", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Performance_ServerTests_DatabaseInsertSpeed_ServerPerformanceMeasurementThreshold2InMillisec",
         DefaultValue = 6000)]
        [JsonMapping("ServerJson", "$.MFServer.ServerPerformanceMeasurementThreshold2InMillisec",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ServerPerformanceMeasurementThreshold2InMillisec { get; set; }

        // JSON mapping - END
    }
}
