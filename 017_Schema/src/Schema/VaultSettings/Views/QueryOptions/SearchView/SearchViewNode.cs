using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.SearchView
{
    /// <summary>
    /// Specifies the optimal depth for search queries against individual vault content indexes.
    /// We advise against changing these settings unless absolutely necessary.
    /// </summary>
    [DataContract]
    public class SearchViewNode
    {
        #region ByLevel
        /// <summary>
        /// By level.
        /// </summary>
        /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
        [DataMember(Name = "byLevel", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_SearchView_ByLevel")]
        public List<ByLevel.ByLevelNode> ByLevel { get; private set; } = new List<ByLevel.ByLevelNode>();
        #endregion ByLevel
    }
}
