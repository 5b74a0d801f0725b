/*
 * Holds the metadata structure cache options, both mapped under
 * $.MFServer.Options.MetadataStructureCache in ServerJson: a timeout in seconds and a log folder
 * string.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.MetadataStructureCache
{
    /// <summary>
    /// The timeout editor bounds the value to 30 through 4233600 seconds, with the default of 600
    /// (ten minutes) inside that range; a null timeout is left out of the output.
    /// </summary>
    [DataContract]
    public class MetadataStructureCacheNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "cacheTimeoutInSeconds", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "MetadataStructureCache_CacheTimeoutInSeconds",
         DefaultValue = 600,
         Min = 30,
         Max = 4233600)]
        [JsonMapping("ServerJson", "$.MFServer.Options.MetadataStructureCache.CacheTimeoutInSeconds",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? CacheTimeoutInSeconds { get; set; }

        /// <summary>
        /// An empty string is not the default for string, so it is still written; only null, the
        /// initial value, is omitted.
        /// </summary>
        [DataMember(Name = "logFolder", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "MetadataStructureCache_LogFolder")]
        [JsonMapping("ServerJson", "$.MFServer.Options.MetadataStructureCache.LogFolder",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public String LogFolder { get; set; }

        // JSON mapping - END
    }
}
