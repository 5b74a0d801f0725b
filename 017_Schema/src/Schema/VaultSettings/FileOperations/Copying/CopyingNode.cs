/*
 * Holds two copy-related integer options, each mapped to a path under $.MFServer.Options in
 * ServerJson and limited in the editor to values of at least 1.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.FileOperations.Copying
{
    [DataContract]
    public class CopyingNode
    {
        /// <summary>
        /// Default 1000; being nullable, an unset value is omitted rather than written as 0.
        /// </summary>
        [DataMember(Name = "copyFileDataBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FileOperations_Copying_CopyFileDataBatchSize",
         DefaultValue = 1000,
         Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.Options.CopyFileDataBatchSize",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? CopyFileDataBatchSize { get; set; }

        /// <summary>
        /// Default 1024 with the same Min = 1; both properties share Order 99, so the serializer
        /// writes them in alphabetical order of their data member names.
        /// </summary>
        [DataMember(Name = "streamAccessBlockSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FileOperations_Copying_StreamAccessBlockSize",
         DefaultValue = 1024,
         Min = 1)]
        [JsonMapping("ServerJson", "$.MFServer.Options.StreamAccessBlockSize",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? StreamAccessBlockSize { get; set; }
    }
}
