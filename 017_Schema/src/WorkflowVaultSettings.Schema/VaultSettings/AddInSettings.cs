/*
 * Names the kinds of add-in a setting can target. They are shown in the JSON configuration editor
 * with the same Label placeholder and a per-kind ResourceIdPrefix.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor.ConfigurationElements;
using MFiles.VAF.Configuration.Logic;
using Newtonsoft.Json;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonEditor.ManagedVaultAccess;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.AdminConfigurations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AddInSettings
{
    /// <summary>
    /// The three kinds are numbered explicitly from 0 to 2. The first one, at 0, is also the value
    /// an unset field holds.
    /// </summary>
    public enum AddInType
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "AddInSettings_AddInType_SharePointAndMSTeams")]
        SharePointAndMsTeams = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "AddInSettings_AddInType_Salesforce")]
        SalesForce = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "AddInSettings_AddInType_ArcGIS")]
        ArcGis = 2
    }
}
