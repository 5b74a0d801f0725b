using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views
{
    /// <summary>
    /// Views.
    /// </summary>
    [DataContract]
    public class ViewsNode
    {
        #region BeforeReturnViewTriggering
        /// <summary>
        /// Before return view triggering.
        /// </summary>
        [DataMember(Name = "beforeReturnViewTriggering", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_BeforeReturnViewTriggering")]
        [JsonMapping("ServerJson", "$.MFServer.ViewsToProcessByEventHandler")]
        public BeforeReturnViewTriggering.BeforeReturnViewTriggeringNode BeforeReturnViewTriggering { get; set; }
        #endregion BeforeReturnViewTriggering

        #region DenyIgnoringObjectAclsForSubfoldersListing
        /// <summary>
        /// Deny ignoring object ACLs for subfolders listing.
        /// </summary>
        [DataMember(Name = "denyIgnoringObjectAclsForSubfoldersListing", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_DenyIgnoringObjectAclsForSubfoldersListing",
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.DenyIgnoringObjectAclsForSubfoldersListing")]
        public bool? DenyIgnoringObjectAclsForSubfoldersListing { get; set; }
        #endregion DenyIgnoringObjectAclsForSubfoldersListing

        #region QueryOptions
        /// <summary>
        /// Query options.
        /// </summary>
        /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
        [DataMember(Name = "queryOptions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions",
            ShowWhen = ".parent._children{.key == 'queryOptions' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public QueryOptions.QueryOptionsNode QueryOptions { get; set; }
        #endregion QueryOptions

        #region RefreshDisplayNamesOfTypedValuesInViewsRetrieval
        /// <summary>
        /// Refresh display names of typed values in views retrieval.
        /// </summary>
        [DataMember(Name = "refreshDisplayNamesOfTypedValuesInViewsRetrieval", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_RefreshDisplayNamesOfTypedValuesInViewsRetrieval",
            DefaultValue = true,
            ShowWhen = ".parent._children{.key == 'refreshDisplayNamesOfTypedValuesInViewsRetrieval' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.RefreshDisplayNamesOfTypedValuesInViewsRetrieval")]
        public bool? RefreshDisplayNamesOfTypedValuesInViewsRetrieval { get; set; }
        #endregion RefreshDisplayNamesOfTypedValuesInViewsRetrieval
    }
}
