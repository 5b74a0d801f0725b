/*
 * Declares how replication import structure mapping prefers aliases over GUIDs, as an enum the
 * JSON configuration editor shows through per-member ResourceIdPrefix strings.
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

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.StructureMapping.PreferAliasOverGuid
{
    /// <summary>
    /// Undefined is 0 and hidden in the editor, so an unset field holds Undefined and does not
    /// silently pick None. The visible choices run from None at 1 to
    /// MappingAndHarmonizationFullOnly at 4.
    /// </summary>
    public enum PreferAliasOverGuidBehavior
    {
        [JsonConfEditor(Hidden = true)]
        Undefined = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Replication_PreferAliasOverGuidBehavior_None")]
        None = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Replication_PreferAliasOverGuidBehavior_MappingOnly")]
        MappingOnly = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Replication_PreferAliasOverGuidBehavior_MappingAndHarmonization")]
        MappingAndHarmonization = 3,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Replication_PreferAliasOverGuidBehavior_MappingAndHarmonizationFullOnly")]
        MappingAndHarmonizationFullOnly = 4
    }
}
