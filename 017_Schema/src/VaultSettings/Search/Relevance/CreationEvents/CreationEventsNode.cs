/*
 * Holds the single creation-event weight for static relevance, mapped to a flat key under
 * $.MFServer in ServerJson.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.CreationEvents
{
    [DataContract]
    public class CreationEventsNode
    {
        /// <summary>
        /// Null by default and then left out of output. The editor suggests 3, the highest of the
        /// three event weights in this section.
        /// </summary>
        [DataMember(Name = "weightOfCreationEventInStaticRelevance", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_CreationEvents_WeightOfCreationEventInStaticRelevance", DefaultValue = 3 )]
        [JsonMapping("ServerJson", "$.MFServer.WeightOfCreationEventInStaticRelevance")]
        public int? WeightOfCreationEventInStaticRelevance { get; set; } = null;
    }
}
