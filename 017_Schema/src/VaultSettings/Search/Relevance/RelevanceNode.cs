/*
 * Groups the search relevance settings: three nested event nodes and five integer tuning values,
 * each integer mapped to its own key directly under $.MFServer in ServerJson. The nested nodes
 * carry no mapping of their own, because their leaf properties hold full paths. When a nested node
 * is null, none of its keys are written. Every member uses Order 99, so the data contract
 * serializer orders them alphabetically by name.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.AccessEvents;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.CreationEvents;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance.ModificationEvents;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Relevance
{
    [DataContract]
    public class RelevanceNode
    {
        /// <summary>
        /// Null until assigned. With EmitDefaultValue false, the whole accessEvents object is left
        /// out while it is null.
        /// </summary>
        [DataMember(Name = "accessEvents", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_AccessEvents")]
        public AccessEventsNode AccessEvents { get; set; } = null;

        [DataMember(Name = "creationEvents", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_CreationEvents")]
        public CreationEventsNode CreationEvents { get; set; } = null;

        [DataMember(Name = "upperRangeOfScoreFunction", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_UpperRangeOfScoreFunction", DefaultValue = 10000 )]
        [JsonMapping("ServerJson", "$.MFServer.UpperRangeOfScoreFunction")]
        public int? UpperRangeOfScoreFunction { get; set; } = null;

        /// <summary>
        /// This is kept separate from highestScaledStaticScoreInAutonomy below. The editor suggests
        /// 330000 here and 4095 there, and this code computes neither value from the other.
        /// </summary>
        [DataMember(Name = "highestScaledStaticScore", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_HighestScaledStaticScore", DefaultValue = 330000 )]
        [JsonMapping("ServerJson", "$.MFServer.HighestScaledStaticScore")]

        public int? HighestScaledStaticScore { get; set; } = null;

        [DataMember(Name = "highestScaledStaticScoreInAutonomy", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_HighestScaledStaticScoreInAutonomy", DefaultValue = 4095)]
        [JsonMapping("ServerJson", "$.MFServer.HighestScaledStaticScoreInAutonomy")]
        public int? HighestScaledStaticScoreInAutonomy { get; set; } = null;

        [DataMember(Name = "modificationEvents", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_ModificationEvents")]
        public ModificationEventsNode ModificationEvents { get; set; } = null;

        /// <summary>
        /// The editor sets no Min or Max here, unlike the percent factor below, so any int up to
        /// 2147483647 is accepted.
        /// </summary>
        [DataMember(Name = "mostRelevantObjectsCount", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_MostRelevantObjectsCount", DefaultValue = 100000)]
        [JsonMapping("ServerJson", "$.MFServer.MostRelevantObjectsCount")]
        public int? MostRelevantObjectsCount { get; set; } = null;

        /// <summary>
        /// The editor limits input to 0 through 100. The property itself accepts any int, so values
        /// set in code bypass that range.
        /// </summary>
        [DataMember(Name = "unmanagedStaticScoreScaleFactorInPercents", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Search_Relevance_UnmanagedStaticScoreScaleFactorInPercents", DefaultValue = 100, Min = 0, Max = 100 )]
        [JsonMapping("ServerJson", "$.MFServer.UnmanagedStaticScoreScaleFactorInPercents")]
        public int? UnmanagedStaticScoreScaleFactorInPercents { get; set; } = null;
    }
}
