/*
 * Declares a bit-flag enum for lost-object-access warnings that the JSON configuration editor
 * labels through per-member resource prefixes. It is read and written by JsonConfFlagConverter
 * rather than Newtonsoft's default enum handling.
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
using System;
using MFiles.VAF.AdminConfigurations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.Warnings
{
    /// <summary>
    /// Each named bit is a distinct power of two, so values combine: Read | Edit is 1 + 2 = 3, and
    /// all three bits together are 7. None (0) means no bit is set.
    /// </summary>
    [Flags]
    [JsonConverter(typeof(MFiles.VAF.Configuration.JsonConfFlagConverter))]
    public enum LostObjectAccessWarningFlags
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_None")]
        None = 0,

        /// <summary>
        /// Read, Edit and ChangePermissions are all marked DefaultValue = true, while None has no
        /// default.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Read", DefaultValue = true)]
        Read = (1 << 0),

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Edit", DefaultValue = true)]
        Edit = (1 << 1),

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_ChangePermissions", DefaultValue = true)]
        ChangePermissions = (1 << 2)
    }
}
