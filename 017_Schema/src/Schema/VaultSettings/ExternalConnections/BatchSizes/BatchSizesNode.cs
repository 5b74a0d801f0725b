using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.BatchSizes
{
    /// <summary>
    /// Batch sizes.
    /// </summary>
    [DataContract]
    public class BatchSizesNode
    {
        #region ExtDbCreateBatchSize
        /// <summary>
        /// External database create batch size.
        /// </summary>
        [DataMember(Name = "extDbCreateBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_BatchSizes_ExtDbCreateBatchSize",
            DefaultValue = 100,
            Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.ExtDBCreateBatchSize")]
        public int? ExtDbCreateBatchSize { get; set; }
        #endregion ExtDbCreateBatchSize
        #region ExtDbMaximumDeletions
        /// <summary>
        /// External database maximum deletions.
        /// </summary>
        [DataMember(Name = "extDbMaximumDeletions", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_BatchSizes_ExtDbMaximumDeletions",
            DefaultValue = 0,
            Min = 0)]
        [JsonMapping("ServerJson", "$.MFServer.ExtDBMaximumDeletions")]
        public int? ExtDbMaximumDeletions { get; set; }
        #endregion ExtDbMaximumDeletions
        #region ExtDbUpdateBatchSize
        /// <summary>
        /// External database update batch size.
        /// </summary>
        [DataMember(Name = "extDbUpdateBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_BatchSizes_ExtDbUpdateBatchSize",
            DefaultValue = 50,
            Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.ExtDBUpdateBatchSize")]
        public int? ExtDbUpdateBatchSize { get; set; }
        #endregion ExtDbUpdateBatchSize
    }
}
