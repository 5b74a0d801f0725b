/*
 * Holds one network round-trip threshold in microseconds, default 1500, mapped to
 * $.MFServer.ServerPerformanceMeasurementThreshold1InMicrosec in ServerJson.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests.NetworkRoundTrip
{
    /// <summary>
    /// Units differ from the database insert threshold, which is in milliseconds: 1500 here is 1.5
    /// ms, while 6000 there is 6 seconds; null is omitted from the output.
    /// </summary>
    [DataContract]
    public class NetworkRoundTripNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "serverPerformanceMeasurementThreshold1InMicrosec", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Performance_ServerTests_NetworkRoundTrip_ServerPerformanceMeasurementThreshold1InMicrosec",
         DefaultValue = 1500)]
        [JsonMapping("ServerJson", "$.MFServer.ServerPerformanceMeasurementThreshold1InMicrosec",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ServerPerformanceMeasurementThreshold1InMicrosec { get; set; }

        // JSON mapping - END
    }
}
