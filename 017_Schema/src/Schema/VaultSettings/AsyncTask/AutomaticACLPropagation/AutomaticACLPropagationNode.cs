/*
 * Concurrency bounds for automatic ACL propagation, mapped under
 * $.MFServer.AsyncTask.AutomaticACLPropagation. The editor suggests 1 and 4 as defaults and
 * declares a floor of 1 for each. A null bound stays null and is omitted when serialized, so only
 * bounds the user actually sets reach the output.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AsyncTask.AutomaticACLPropagation
{
    [DataContract]
    public class AutomaticACLPropagationNode
    {
        [DataMember(Name = "minConcurrency", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AsyncTask_AutomaticACLPropagation_MinConcurrency", DefaultValue = 1, Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.AsyncTask.AutomaticACLPropagation.MinConcurrency")]
        public int? MinConcurrency { get; set; } = null;

        [DataMember(Name = "maxConcurrency", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AsyncTask_AutomaticACLPropagation_MaxConcurrency", DefaultValue = 4, Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.AsyncTask.AutomaticACLPropagation.MaxConcurrency")]
        public int? MaxConcurrency { get; set; } = null;
    }
}
