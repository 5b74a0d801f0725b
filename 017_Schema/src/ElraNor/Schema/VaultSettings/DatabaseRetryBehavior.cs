/*
 * Defines the logging levels offered for database retry behavior, each labelled in the JSON
 * configuration editor through its own ResourceIdPrefix.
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

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior
{
    /// <summary>
    /// Values are fixed at 0 to 3, so each name keeps its number if members are reordered.
    /// NoLogging is 0 and is therefore the value of an unset field.
    /// </summary>
    public enum RetryLoggingLevel
    {
        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Database_RetryBehavior_RetryLogginLevel_NoLogging")]
        NoLogging = 0,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Database_RetryBehavior_RetryLogginLevel_LogConnectionPoolSwitches")]
        LogConnectionPoolSwitches = 1,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Database_RetryBehavior_RetryLogginLevel_LogAllRetries")]
        LogAllRetries = 2,

        [JsonConfEditor(Label = "$$$__Label", ResourceIdPrefix = "Database_RetryBehavior_RetryLogginLevel_OnError")]
        OnError = 3
    }
}
