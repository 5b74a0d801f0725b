using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.ObjectTypes.RefreshTimeFiltering
{
    /// <summary>
    /// Refresh time filtering.
    /// </summary>
    [DataContract]
    public class RefreshTimeFilteringNode
    {
        #region LastRefreshTimeFilteringEnabled
        /// <summary>
        /// Last refresh time filtering enabled.
        /// </summary>
        [DataMember(Name = "lastRefreshTimeFilteringEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringEnabled",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].LastRefreshTimeFilteringEnabled")]
        public bool? LastRefreshTimeFilteringEnabled { get; set; }
        #endregion LastRefreshTimeFilteringEnabled

        #region LastRefreshTimeFilteringSafetyMarginInSeconds
        /// <summary>
        /// Last refresh time filtering safety margin in seconds.
        /// </summary>
        [DataMember(Name = "lastRefreshTimeFilteringSafetyMarginInSeconds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSafetyMarginInSeconds",
            DefaultValue = 600)]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].LastRefreshTimeFilteringSafetyMarginInSeconds")]
        public int? LastRefreshTimeFilteringSafetyMarginInSeconds { get; set; }
        #endregion LastRefreshTimeFilteringSafetyMarginInSeconds

        #region LastRefreshTimeFilteringSelectStatement
        /// <summary>
        /// Last refresh time filtering select statement.
        /// </summary>
        /// <remarks>The value is not available in VaultSettings_default.mfsettings file.</remarks>
        [DataMember(Name = "lastRefreshTimeFilteringSelectStatement", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSelectStatement")]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].LastRefreshTimeFilteringSelectStatement")]
        public string LastRefreshTimeFilteringSelectStatement { get; set; }
        #endregion LastRefreshTimeFilteringSelectStatement
    }
}
