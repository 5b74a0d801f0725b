/*
 * Holds the server scripting limits and event-handler switches, with each nullable property mapped
 * to a key directly under $.MFServer in the ServerJson target. The integer limits use the integer
 * editor, and the switches use the plain editor with a boolean default. Order values 1 to 6 fix
 * the serialized position of the first six members, and the last two share Order 99, so they come
 * after those. Values left unset stay null and are omitted.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Scripting
{
    [DataContract]
    public class ScriptingNode
    {
        /// <summary>
        /// The declared default is 90, and Order 1 makes this the first scripting member written.
        /// </summary>
        [DataMember(Name = "scriptTimeoutInSeconds", EmitDefaultValue = false, Order = 1)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_ScriptTimeoutInSeconds",
            DefaultValue = 90)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.ScriptTimeoutInSeconds",
            JsonListMappingMode.Default)]
        public int? ScriptTimeoutInSeconds { get; set; }

        /// <summary>
        /// The operation limit and the recursion depth limit below both declare a default of 25,
        /// but they map to separate keys, ScriptOperationLimit and ScriptRecursionDepthLimit.
        /// </summary>
        [DataMember(Name = "scriptOperationLimit", EmitDefaultValue = false, Order = 2)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_ScriptOperationLimit",
            DefaultValue = 25)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.ScriptOperationLimit",
            JsonListMappingMode.Default)]
        public int? ScriptOperationLimit { get; set; }

        [DataMember(Name = "scriptRecursionDepthLimit", EmitDefaultValue = false, Order = 3)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_ScriptRecursionDepthLimit",
            DefaultValue = 25)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.ScriptRecursionDepthLimit",
            JsonListMappingMode.Default)]
        public int? ScriptRecursionDepthLimit { get; set; }

        /// <summary>
        /// The declared default of 10000 is the largest in this node. Because the property is int?,
        /// a stored limit cannot go beyond the Int32 range.
        /// </summary>
        [DataMember(Name = "scriptObjectCreationLimit", EmitDefaultValue = false, Order = 4)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_ScriptObjectCreationLimit",
            DefaultValue = 10000)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.ScriptObjectCreationLimit",
            JsonListMappingMode.Default)]
        public int? ScriptObjectCreationLimit { get; set; }

        /// <summary>
        /// The two view event switches have opposite declared defaults: false for view events here,
        /// and true for view modification events below.
        /// </summary>
        [DataMember(Name = "limitViewEventScriptExecutions", EmitDefaultValue = false, Order = 5)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_LimitViewEventScriptExecutions",
            DefaultValue = false)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.LimitViewEventScriptExecutions",
            JsonListMappingMode.Default)]
        public bool? LimitViewEventScriptExecutions { get; set; }

        [DataMember(Name = "limitViewModificationEventScriptExecutions", EmitDefaultValue = false, Order = 6)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_LimitViewModificationEventScriptExecutions",
            DefaultValue = true)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.LimitViewModificationEventScriptExecutions",
            JsonListMappingMode.Default)]
        public bool? LimitViewModificationEventScriptExecutions { get; set; }

        /// <summary>
        /// The data member name starts with a lower-case mFiles, while the path key starts with
        /// MFiles. This member and the next both sit at Order 99, after the six numbered members.
        /// </summary>
        [DataMember(Name = "mFiles111EventHandlerCompatibilityMode", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_MFiles111EventHandlerCompatibilityMode",
            DefaultValue = true)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.MFiles111EventHandlerCompatibilityMode",
            JsonListMappingMode.Default)]
        public bool? MFiles111EventHandlerCompatibilityMode { get; set; }

        /// <summary>
        /// The declared default is true. This member shares Order 99 with the one above, so Order
        /// does not fix their relative position.
        /// </summary>
        [DataMember(Name = "returnUnmanagedContentToExtensions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Scripting_ReturnUnmanagedContentToExtensions",
            DefaultValue = true)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.ReturnUnmanagedContentToExtensions",
            JsonListMappingMode.Default)]
        public bool? ReturnUnmanagedContentToExtensions { get; set; }
    }
}
