using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.ByView
{
    /// <summary>
    /// By view.
    /// </summary>
    /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
    [DataContract]
    [JsonConfEditor( NameMember = "view" )]
    public class ByViewNode
    {
        #region View
        /// <summary>
        /// View.
        /// </summary>
        [DataMember( Name = "view", EmitDefaultValue = false, Order = 1 )]
        [MFView]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_View",
            IsRequired = true )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].ViewID" )]
        public MFIdentifier View { get; set; }
        #endregion View

        #region AclForDvJoinType
        /// <summary>
        /// ACL for default table value join type.
        /// </summary>
        [DataMember( Name = "aclForDvJoinType", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_AclForDvJoinType",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].ACLForDVJoinType" )]
        public UseOption AclForDvJoinType { get; set; }
        #endregion AclForDvJoinType
        #region ForceDisableRelevancyRanking
        /// <summary>
        /// Force disable relevancy ranking.
        /// </summary>
        [DataMember( Name = "forceDisableRelevancyRanking", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_ForceDisableRelevancyRanking",
            DefaultValue = false )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].ForceDisableRelevancyRanking" )]
        public bool? ForceDisableRelevancyRanking { get; set; }
        #endregion ForceDisableRelevancyRanking
        #region OptionFastNCount
        /// <summary>
        /// Option fast N count.
        /// </summary>
        [DataMember( Name = "optionFastNCount", EmitDefaultValue = false, Order = 99 )]
        [JsonConfIntegerEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionFastNCount",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionFastNCount" )]
        public int? OptionFastNCount { get; set; }
        #endregion OptionFastNCount
        #region OptionFastN
        /// <summary>
        /// Option fast N.
        /// </summary>
        [DataMember( Name = "optionFastN", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionFastN",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionFastN" )]
        public UseOption OptionFastN { get; set; }
        #endregion OptionFastN
        #region OptionLoopJoin
        /// <summary>
        /// Option loop join.
        /// </summary>
        [DataMember( Name = "optionLoopJoin", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionLoopJoin",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionLoopJoin" )]
        public UseOption OptionLoopJoin { get; set; }
        #endregion OptionLoopJoin
        #region OptionMaxDopNCount
        /// <summary>
        /// Option max DOP N count.
        /// </summary>
        [DataMember( Name = "optionMaxDopNCount", EmitDefaultValue = false, Order = 99 )]
        [JsonConfIntegerEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionMaxDopNCount",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionMaxDoPNCount" )]
        public int? OptionMaxDopNCount { get; set; }
        #endregion OptionMaxDopNCount
        #region NicovOptionMaxDopNCount
        /// <summary>
        /// NICOV option max DOP N count.
        /// </summary>
        [DataMember( Name = "nicovOptionMaxDopNCount", EmitDefaultValue = false, Order = 99 )]
        [JsonConfIntegerEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_NicovOptionMaxDopNCount",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].NICOV_OptionMaxDoPNCount" )]
        public int? NicovOptionMaxDopNCount { get; set; }
        #endregion NicovOptionMaxDopNCount
        #region OptionMaxDopN
        /// <summary>
        /// Option max DOP N.
        /// </summary>
        [DataMember( Name = "optionMaxDopN", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionMaxDopN",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionMaxDoPN" )]
        public UseOption OptionMaxDopN { get; set; }
        #endregion OptionMaxDopN
        #region NicovOptionMaxDopN
        /// <summary>
        /// NICOV option max DOP N.
        /// </summary>
        [DataMember( Name = "nicovOptionMaxDopN", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_NicovOptionMaxDopN",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].NICOV_OptionMaxDoPN" )]
        public UseOption NicovOptionMaxDopN { get; set; }
        #endregion NicovOptionMaxDopN
        #region OptionRecompile
        /// <summary>
        /// Option recompile.
        /// </summary>
        [DataMember( Name = "optionRecompile", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_OptionRecompile",
            DefaultValue = 0 )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].OptionRecompile" )]
        public UseOption OptionRecompile { get; set; }
        #endregion OptionRecompile
        #region ByLevel
        /// <summary>
        /// By level.
        /// </summary>
        [DataMember( Name = "byLevel", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_ByView_ByLevel" )]
        public List<ByLevel.ByLevelNode> ByLevel { get; private set; } = new List<ByLevel.ByLevelNode>();
        #endregion ByLevel
        #region ArrayElementGuid
        /// <summary>
        /// Array element GUID.
        /// </summary>
        /// <remarks>
        /// <para>This is an internal element for identifying a row element in an array. This should not be changed.</para>
        /// <para>Also see </para>
        /// <para><see cref="JsonValueMapper"/> for more details about the mapping.</para>
        /// </remarks>
        [DataMember( Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.Views[*].ArrayElementGuid" )]
        [JsonValueMapper( typeof( ArrayElementGuidMapper ), "ServerJson" )]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
        #endregion ArrayElementGuid
    }
}
