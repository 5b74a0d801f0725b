/*
 * Lists three levels for hiding traditional folders, each exposed to the JSON configuration editor
 * through the same Label placeholder and its own ResourceIdPrefix.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;

using MFiles.VAF.Configuration.JsonEditor.ConfigurationElements;
using MFiles.VAF.Configuration.Logic;
using Newtonsoft.Json;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonEditor.ManagedVaultAccess;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.AdminConfigurations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.TraditionalFolders
{
    /// <summary>
    /// Values rise from 0 to 2. 1 hides the create-new commands, and 2 adds existing folders on top
    /// of that. default(HideTraditionalFoldersMode) is Disabled.
    /// </summary>
    public enum HideTraditionalFoldersMode
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_TraditionalFolders_HideTraditionalFoldersMode_Disabled")]
        Disabled = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommands")]
        HideCreateNewCommands = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_TraditionalFolders_HideTraditionalFoldersMode_HideCreateNewCommandsAndExistingFolders")]
        HideCreateNewCommandsAndExistingFolders = 2
    }
}
