/*
 * One entry of the blob storage SAS token list. Its Uri maps to the array element itself through
 * the [*] path and shares its ResourceIdPrefix with the list property in BlobStorageNode.
 */
using System;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.BlobStorage.SasTokens
{
    [DataContract]
    public class SasTokenNode
    {
        [DataMember(Name = "uri", EmitDefaultValue = false, Order = 101)]
        [JsonConfEditor(Label = "$$$__Uri", HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "BlobStorage_SasTokensForFileDataImport", DefaultValue = "")]
        [JsonMapping("ServerJson", "$.MFServer.BlobStorage.SasTokensForFileDataImport[*]")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected, IsPassword = true)]
        public string Uri { get; set; } = null;
    }
}
