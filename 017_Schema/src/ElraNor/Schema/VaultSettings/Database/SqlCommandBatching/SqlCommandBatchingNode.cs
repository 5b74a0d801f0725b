using MFiles.VAF.Configuration;
using System.Runtime.Serialization;
using JsonMapping = MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.SqlCommandBatching
{
    /// <summary>
    /// A container for the Database - SQL Command Batching node.
    /// </summary>
    [DataContract]
    public class SqlCommandBatchingNode
    {
        /// <summary>
        /// Sets the value for batching of SQL commands.
        /// </summary>
        [DataMember(Name = "batchingOfSqlCommands", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_SqlCommandBatching_BatchingOfSqlCommands",
            DefaultValue = true
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.Options.BatchingOfSQLCommands")]
        public bool? BatchingOfSqlCommands { get; set; }

        /// <summary>
        /// Sets the value for the maximum SQL commands per batch.
        /// </summary>
        [DataMember(Name = "maxSqlCommandsPerBatch", EmitDefaultValue = false, Order = 2)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_SqlCommandBatching_MaxSqlCommandsPerBatch",
            DefaultValue = 100
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.Options.MaxSQLCommandsPerBatch")]
        public int? MaxSqlCommandsPerBatch { get; set; }

        /// <summary>
        /// Sets the value for the ability to store future versions of "batch queries" in the memory cache.
        /// </summary>
        [DataMember(Name = "canCacheBatchQuery", EmitDefaultValue = false, Order = 3)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_SqlCommandBatching_CanCacheBatchQuery",
            DefaultValue = false
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.Options.CanCacheBatchQuery")]
        public bool? CanCacheBatchQuery { get; set; }
    }
}
