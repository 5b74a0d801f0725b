/*
 * Defines the choices an administrator can pick for restricting drops and pastes. Each member is
 * tagged for the JSON configuration editor with the same Label placeholder and its own
 * ResourceIdPrefix.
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

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.DragandDropOperations.Restrictions
{
    /// <summary>
    /// Numbers are set explicitly from 0 to 3, so each name keeps its value if members are
    /// reordered. An unset field, or default(PreventDropAndPasteMode), is NoPrevention.
    /// </summary>
    public enum PreventDropAndPasteMode
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_DragAndDrop_Restrictions_PreventDropAndPasteMode_NoPrevention")]
        NoPrevention = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_DragAndDrop_Restrictions_PreventDropAndPasteMode_PreventNonDocuments")]
        PreventNonDocuments = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_DragAndDrop_Restrictions_PreventDropAndPasteMode_PreventAll")]
        PreventAll = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_DragAndDrop_Restrictions_PreventDropAndPasteMode_Never")]
        Never = 3
    }
}
