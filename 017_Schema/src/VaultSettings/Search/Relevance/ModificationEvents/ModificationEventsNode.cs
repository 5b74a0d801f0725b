/*
 * Holds the modification-event settings for search relevance: how many events contribute and how
 * much each one weighs in static relevance.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.ModificationEvents
{
    [DataContract]
    public class ModificationEventsNode
    {
        /// <summary>
        /// Maps to a flat key directly under $.MFServer rather than beneath a ModificationEvents
        /// object, so the nesting exists only in this configuration shape.
        /// </summary>
        [DataMember(Name = "contributingModificationEvents", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_ModificationEvents_ContributingModificationEvents", DefaultValue = 10)]
        [JsonMapping("ServerJson", "$.MFServer.ContributingModificationEvents")]
        public int? ContributingModificationEvents { get; set; } = null;

        /// <summary>
        /// Both members share Order 99, so the serializer orders them alphabetically:
        /// contributingModificationEvents comes before weightOfModificationEventInStaticRelevance.
        /// </summary>
        [DataMember(Name = "weightOfModificationEventInStaticRelevance", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_ModificationEvents_WeightOfModificationEventInStaticRelevance", DefaultValue = 2 )]
        [JsonMapping("ServerJson", "$.MFServer.WeightOfModificationEventInStaticRelevance")]
        public int? WeightOfModificationEventInStaticRelevance { get; set; } = null;
    }
}
