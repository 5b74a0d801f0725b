/*
 * Holds the refresh-log options for external object types: a log directory, a verbose-logging
 * switch and the list of object types to log, each mapped under MFServer.Options in the ServerJson
 * target.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.RefreshLog
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class RefreshLogNode
    {
        /// <summary>
        /// The mask needs at least two characters, and the first and last must not be whitespace:
        /// "C:\Logs" passes, while " C:\Logs" and a single character such as "D" fail.
        /// </summary>
        [DataMember(Name = "externalObjectTypeRefreshLogDir", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_RefreshLog_ExternalObjectTypeRefreshLogDir",
            RegExMask = "^\\S.*\\S$"
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalObjectTypeRefreshLogDir")]
        public string ExternalObjectTypeRefreshLogDir { get; set; }

        /// <summary>
        /// Nullable: an unset value is omitted, and the editor pre-fills false.
        /// </summary>
        [DataMember(Name = "enableVerboseLoggingExternalObjectTypes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_RefreshLog_EnableVerboseLoggingExternalObjectTypes",
            DefaultValue = false
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.EnableVerboseLoggingExternalObjectTypes")]
        public bool? EnableVerboseLoggingExternalObjectTypes { get; set; }

        /// <summary>
        /// The picker accepts value lists and, with AllowObjTypes, object types too; AllowEmpty
        /// permits an empty selection.
        /// </summary>
        [DataMember(Name = "loggingEnabledForExternalObjectTypes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_RefreshLog_LoggingEnabledForExternalObjectTypes"
        )]
        [MFValueList(
            AllowEmpty = true,
            AllowObjTypes = true
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.LoggingEnabledForExternalObjectTypes")]
        public List<MFIdentifier> LoggingEnabledForExternalObjectTypes { get; private set; } = new List<MFIdentifier>();
    }
}
