/*
 * Holds blob storage connection settings for the server: timeouts and size limits as nullable
 * integers, plus SAS token values that are protected and flagged as passwords. All are mapped
 * under $.MFServer.BlobStorage in ServerJson. Null members are left out of serialized output. The
 * Order values 99, 101 and 102 put the numeric settings first, then the single token, then the
 * token list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.BlobStorage.SasTokens;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.BlobStorage
{
    [DataContract]
    public class BlobStorageNode
    {
        /// <summary>
        /// A timeout of 0 is non-null, so unlike null it is written out. The editor default here is
        /// 0, while ReceiveTimeout below declares no default.
        /// </summary>
        [DataMember(Name = "connectTimeout", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_ConnectTimeout", DefaultValue = 0)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.ConnectTimeout")]
        public int? ConnectTimeout { get; set; } = null;

        /// <summary>
        /// 4194304 is 4 × 1024 × 1024. The MaxSingleOperationBlobSize default of 33554432 is 32 ×
        /// 1024 × 1024, eight times larger.
        /// </summary>
        [DataMember(Name = "blockSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_BlockSize", DefaultValue = 4194304)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.BlockSize")]
        public int? BlockSize { get; set; } = null;

        [DataMember(Name = "receiveTimeout", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_ReceiveTimeout")]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.ReceiveTimeout")]
        public int? ReceiveTimeout { get; set; } = null;

        [DataMember(Name = "resolveTimeout", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_ResolveTimeout", DefaultValue = 0)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.ResolveTimeout")]
        public int? ResolveTimeout { get; set; } = null;

        [DataMember(Name = "sendTimeout", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_SendTimeout", DefaultValue = 0)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.SendTimeout")]
        public int? SendTimeout { get; set; } = null;

        [DataMember(Name = "maxSingleOperationBlobSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_MaxSingleOperationBlobSize", DefaultValue = 33554432)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.MaxSingleOperationBlobSize")]
        public int? MaxSingleOperationBlobSize { get; set; } = null;

        /// <summary>
        /// Hidden keeps this single-token field out of the editor view, while the list below holds
        /// tokens the editor does show. Both can only be changed at the Protected level.
        /// </summary>
        [DataMember(Name = "sasTokenForFileDataImport", EmitDefaultValue = false, Order = 101)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_SasTokenForFileDataImport", DefaultValue = "", Hidden = true)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.SasTokenForFileDataImport")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected, IsPassword = true)]
        public string SasTokenForFileDataImport { get; set; } = null;

        /// <summary>
        /// The setter is private and the list starts empty, so callers add tokens to this instance
        /// instead of replacing it. An empty list is non-null and is therefore still serialized.
        /// ChildName supplies the resource suffix used for the list's entries.
        /// </summary>
        [DataMember(Name = "sasTokensForFileDataImport", EmitDefaultValue = false, Order = 102)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_SasTokensForFileDataImport", ChildName = ResourceSuffix.ChildLabel)]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.SasTokensForFileDataImport")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public List<SasTokenNode> SasTokensForFileDataImport { get; private set; } = new List<SasTokenNode>();
    }
}
