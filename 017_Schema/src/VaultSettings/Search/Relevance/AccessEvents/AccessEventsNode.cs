/*
 * Holds the two access-event settings for search relevance, each an optional integer written to
 * its own key directly under $.MFServer in ServerJson, even though it is nested here.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.AccessEvents
{
    [DataContract]
    public class AccessEventsNode
    {
        /// <summary>
        /// Starts as null and is left out on write while null. The editor's 10 is only a suggestion
        /// and is not copied into the property here.
        /// </summary>
        [DataMember(Name = "contributingAccessEvents", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_AccessEvents_ContributingAccessEvents", DefaultValue = 10)]
        [JsonMapping("ServerJson", "$.MFServer.ContributingAccessEvents")]
        public int? ContributingAccessEvents { get; set; } = null;

        /// <summary>
        /// The editor suggests 1, against 3 for creation events and 2 for modification events.
        /// </summary>
        [DataMember(Name = "weightOfAccessEventInStaticRelevance", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_AccessEvents_WeightOfAccessEventInStaticRelevance", DefaultValue = 1 )]
        [JsonMapping("ServerJson", "$.MFServer.WeightOfAccessEventInStaticRelevance")]
        public int? WeightOfAccessEventInStaticRelevance { get; set; } = null;
    }
}
