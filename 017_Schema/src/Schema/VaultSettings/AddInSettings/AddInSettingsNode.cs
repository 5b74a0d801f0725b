/*
 * Describes one entry of the server's add-in settings array for the vault settings editor. Each
 * property carries an editor attribute and a JSON mapping into ServerJson under
 * $.MFServer.AddInSettings[*]. The [*] paths tie each node to a single array element, so a list of
 * these nodes stands for the whole array.
 */
using System;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AddInSettings
{
    [DataContract]
    [JsonConfEditor(NameMember = "addInType")]
    public class AddInSettingsNode
    {
        /// <summary>
        /// AddInType is a non-nullable enum, so with EmitDefaultValue false its zero value is left
        /// out of serialized output. IsRequired marks it as mandatory in the editor.
        /// </summary>
        [DataMember(Name = "addInType", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AddInSettings_AddInType", IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFServer.AddInSettings[*].AddInType")]
        public AddInType AddInType { get; set; }

        [DataMember(Name = "crossOriginAccess", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AddInSettings_CrossOriginAccess", DefaultValue = "")]
        [JsonMapping("ServerJson", "$.MFServer.AddInSettings[*].CrossOriginAccess")]
        public string CrossOriginAccess { get; set; } = null;

        [DataMember(Name = "allowedCrossFrameSites", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AddInSettings_AllowedCrossFrameSites", DefaultValue = "")]
        [JsonMapping("ServerJson", "$.MFServer.AddInSettings[*].AllowedCrossFrameSites")]
        public string AllowedCrossFrameSites { get; set; } = null;

        /// <summary>
        /// The initializer gives each new instance a fresh GUID string, so every node starts with
        /// its own value without any caller setting it. The editor attribute hides it from the
        /// user.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.AddInSettings[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
