/*
 * Holds one client setting, the traditional-folders display mode, mapped to
 * MFShell.TraditionalFolders.HideTraditionalFolders in the RegistryJson target.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TraditionalFolders
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Runtime.Serialization;

    [DataContract]
    public class TraditionalFoldersNode
    {
        /// <summary>
        /// Non-nullable enum: its zero value is both the editor default and the value omitted when
        /// serializing, so choosing it writes nothing.
        /// </summary>
        [DataMember(Name = "hideTraditionalFolders", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Client_TraditionalFolders_HideTraditionalFolders",
            DefaultValue = 0
        )]
        [JsonMapping("RegistryJson", "$.MFShell.TraditionalFolders.HideTraditionalFolders")]
        public HideTraditionalFoldersMode HideTraditionalFolders { get; set; }
    }
}
