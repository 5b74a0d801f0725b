/*
 * Gives the forced-refresh choices for external connections as an enum that the JSON configuration
 * editor renders, with each member labelled through its own ResourceIdPrefix.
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

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections
{
    /// <summary>
    /// Numbers are explicit, 0 to 3, so each name keeps its value if members are reordered. None is
    /// 0 and is what an unset field holds.
    /// </summary>
    public enum ForcedRefreshMode
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "ExternalConnections_ForcedRefreshMode_None")]
        None = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "ExternalConnections_ForcedRefreshMode_Quick")]
        Quick = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "ExternalConnections_ForcedRefreshMode_Full")]
        Full = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "ExternalConnections_ForcedRefreshMode_DoNotForce")]
        DoNotForce = 3
    }
}
