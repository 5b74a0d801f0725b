/*
 * Describes the Database section of the vault settings as a data contract. Each property is
 * serialized under its DataMember name, and null members are left out because EmitDefaultValue is
 * false. The editor attributes shape how the configuration editor shows each entry, while
 * JsonMapping paths carry scalar values into the server JSON. The nested node types hold their own
 * settings and mappings.
 */
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.DatabaseSessionCache;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.DatabaseTables;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.NightlyMaintenance;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.SqlCommandBatching;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification;
using System.Runtime.Serialization;
using JsonMapping = MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database
{
    /// <summary>
    /// A container for the Database node.
    /// </summary>
    [DataContract]
    public class DatabaseNode
    {
        /// <summary>
        /// Order 1 puts this member ahead of the nested nodes, which all share Order 99 and so fall
        /// back to alphabetical order by name. Because it is nullable, it stays absent until set.
        /// The editor offers 4000 as the default, and a set value maps to
        /// $.MFServer.MultilineTextSize in ServerJson.
        /// </summary>
        [DataMember(Name = "multilineTextSize", EmitDefaultValue = false, Order = 1)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_MultilineTextSize",
            DefaultValue = 4000
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.MultilineTextSize")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public int? MultilineTextSize { get; set; }

        /// <summary>
        /// ShowWhen matches the sibling entry keyed databaseSessionCache when its value is truthy,
        /// '', false, 0 or empty. A null or missing value therefore hides this node. Only vault
        /// administrators may change it.
        /// </summary>
        [DataMember(Name = "databaseSessionCache", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_DatabaseSessionCache",
            ShowWhen = ".parent._children{.key == 'databaseSessionCache' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
            )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public DatabaseSessionCacheNode DatabaseSessionCache { get; set; }

        /// <summary>
        /// Uses the same ShowWhen rule as the session cache node, keyed databaseTables, but this
        /// member carries no Security attribute.
        /// </summary>
        [DataMember(Name = "databaseTables", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_DatabaseTables",
            ShowWhen = ".parent._children{.key == 'databaseTables' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
            )]
        public DatabaseTablesNode DatabaseTables { get; set; }

        /// <summary>
        /// Has no ShowWhen condition and no Security attribute.
        /// </summary>
        [DataMember(Name = "nightlyMaintenance", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_NightlyMaintenance"
            )]
        public NightlyMaintenanceNode NightlyMaintenance { get; set; }

        /// <summary>
        /// Has no ShowWhen condition, like NightlyMaintenance, but only vault administrators may
        /// change it.
        /// </summary>
        [DataMember(Name = "retryBehavior", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_RetryBehavior"
            )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public RetryBehaviorNode RetryBehavior { get; set; }

        /// <summary>
        /// Hidden by the same ShowWhen rule when the sqlCommandBatching value is null or missing.
        /// Only vault administrators may change it.
        /// </summary>
        [DataMember(Name = "sqlCommandBatching", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_SqlCommandBatching",
            ShowWhen = ".parent._children{.key == 'sqlCommandBatching' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
            )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin)]
        public SqlCommandBatchingNode SqlCommandBatching { get; set; }

        /// <summary>
        /// Holds the settings defined in VerificationNode, with no ShowWhen condition and no
        /// Security attribute.
        /// </summary>
        [DataMember(Name = "verification", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification"
            )]
        public VerificationNode Verification { get; set; }
    }
}
