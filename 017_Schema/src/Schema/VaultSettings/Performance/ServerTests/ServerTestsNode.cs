/*
 * Groups the two server test thresholds, each held in its own nested node whose JsonMapping
 * attributes carry the server paths; this node adds only editor metadata.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests.DatabaseInsertSpeed;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests.NetworkRoundTrip;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests
{
    [DataContract]
    public class ServerTestsNode
    {
        /// <summary>
        /// Both members share Order 99, so the serializer writes databaseInsertSpeed before
        /// networkRoundTrip by name; null members are omitted.
        /// </summary>
        [DataMember(Name = "databaseInsertSpeed", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Performance_ServerTests_DatabaseInsertSpeed")]
        public DatabaseInsertSpeedNode DatabaseInsertSpeed { get; set; }

        [DataMember(Name = "networkRoundTrip", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Performance_ServerTests_NetworkRoundTrip")]
        public NetworkRoundTripNode NetworkRoundTrip { get; set; }
    }
}
