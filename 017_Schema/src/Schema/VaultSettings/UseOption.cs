/*
 * A three-way choice whose labels come from resource ids. Default is listed first, so it has the
 * underlying value 0 and is the enum's default.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
    public enum UseOption
    {
        [JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_Default")]
        Default,

        [JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_Use")]
        Use,

        [JsonConfEditor(Label = ResourceSuffix.Label, ResourceIdPrefix = "VaultSettings_UseOption_DoNotUse")]
        DoNotUse
    }
}
