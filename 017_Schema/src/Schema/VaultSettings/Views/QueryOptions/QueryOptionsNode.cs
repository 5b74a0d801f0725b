using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions
{
    /// <summary>
    /// Query options.
    /// </summary>
    [DataContract]
    public class QueryOptionsNode
    {
        #region ForceDisableRelevancyRanking
        /// <summary>
        /// Force disable relevancy ranking.
        /// </summary>
        [DataMember(Name = "forceDisableRelevancyRanking", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ForceDisableRelevancyRanking",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.ViewOptions.ForceDisableRelevancyRanking")]
        public bool? ForceDisableRelevancyRanking { get; set; }
        #endregion ForceDisableRelevancyRanking

        #region SearchView
        /// <summary>
        /// <para>Specifies the optimal depth for search queries against individual vault content indexes.</para>
        /// <para>We advise against changing these settings unless absolutely necessary.</para>
        /// </summary>
        [DataMember( Name = "searchView", EmitDefaultValue = false, Order = 3 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_SearchView" )]
        public SearchView.SearchViewNode SearchView { get; set; } = null;
        #endregion SearchView

        #region ByLevel
        /// <summary>
        /// By level.
        /// </summary>
        /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
        [DataMember(Name = "byLevel", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByLevel")]
        public List<ByLevel.ByLevelNode> ByLevel { get; private set; } = new List<ByLevel.ByLevelNode>();
        #endregion ByLevel

        #region ByView
        /// <summary>
        /// By view.
        /// </summary>
        /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
        [DataMember(Name = "byView", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView")]
        public List<ByView.ByViewNode> ByView { get; private set; } = new List<ByView.ByViewNode>();
        #endregion ByView
    }
}
