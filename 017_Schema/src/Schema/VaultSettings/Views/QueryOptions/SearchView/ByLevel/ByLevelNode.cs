using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.QueryOptions.SearchView.ByLevel
{
    /// <summary>
    /// By level.
    /// </summary>
    /// <remarks>The item is not present in VaultSettings_default.mfsettings.</remarks>
    [DataContract]
    [JsonConfEditor( NameMember = "level" )]
    public class ByLevelNode
    {
        #region Level
        /// <summary>
        /// Level.
        /// </summary>
        [DataMember( Name = "level", EmitDefaultValue = false, Order = 1 )]
        [JsonConfIntegerEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_SearchView_ByLevel_Level",
            IsRequired = true )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.SearchView.Levels[*].Level" )]
        public int? Level { get; set; } = null;
        #endregion Level

        #region IntermediateViewLevelSimplifications
        /// <summary>
        /// Allow intermediate view level simplifications if obviously inconsequential.
        /// </summary>
        [DataMember( Name = "intermediateViewLevelSimplifications", EmitDefaultValue = false, Order = 99 )]
        [JsonConfEditor( Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Views_QueryOptions_SearchView_ByLevel_IntermediateViewLevelSimplifications",
            DefaultValue = true )]
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.SearchView.Levels[*].IntermediateViewLevelSimplifications" )]
        public bool? IntermediateViewLevelSimplifications { get; set; }
        #endregion IntermediateViewLevelSimplifications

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
        [JsonMapping( "ServerJson", "$.MFServer.ViewOptions.SearchView.Levels[*].ArrayElementGuid" )]
        [JsonValueMapper( typeof( ArrayElementGuidMapper ), "ServerJson" )]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
        #endregion ArrayElementGuid
    }
}
