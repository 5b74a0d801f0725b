/*
 * Wraps ServerTestsNode as the performance section, adding only editor metadata; a null
 * ServerTests is left out of the serialized output.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance.ServerTests;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Performance
{
    [DataContract]
    public class PerformanceNode
    {
        [DataMember(Name = "serverTests", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Performance_ServerTests")]
        public ServerTestsNode ServerTests { get; set; }
    }
}
