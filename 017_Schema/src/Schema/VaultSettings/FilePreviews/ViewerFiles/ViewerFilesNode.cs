/*
 * Holds four viewer file options: two booleans mapped under $.MFServer and two timeouts in seconds
 * mapped under $.MFServer.PDFConverter in ServerJson. The explicit Order values 1 to 4 make the
 * serialized order follow the declaration order instead of the alphabetical order that equal Order
 * values would give.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.FilePreviews.ViewerFiles
{
    [DataContract]
    public class ViewerFilesNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "allowViewerFiles", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FilePreviews_ViewerFiles_AllowViewerFiles",
         DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFServer.AllowViewerFiles",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? AllowViewerFiles { get; set; }

        /// <summary>
        /// Default false; as a nullable bool, an explicit false is still written and only null is
        /// omitted.
        /// </summary>
        [DataMember(Name = "storeViewerFilesInBlobStorage", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FilePreviews_ViewerFiles_StoreViewerFilesInBlobStorage",
         DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.StoreViewerFilesInBlobStorage",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? StoreViewerFilesInBlobStorage { get; set; }

        /// <summary>
        /// Default 120 seconds; no Min or Max is set on this editor.
        /// </summary>
        [DataMember(Name = "convertedFileTimeoutInSeconds", EmitDefaultValue = false, Order = 3)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FilePreviews_ViewerFiles_ConvertedFileTimeoutInSeconds",
         DefaultValue = 120)]
        [JsonMapping("ServerJson", "$.MFServer.PDFConverter.ConvertedFileTimeoutInSeconds",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ConvertedFileTimeoutInSeconds { get; set; }

        /// <summary>
        /// Default 30 seconds, a quarter of the converted file default of 120; like it, no range
        /// limits are set.
        /// </summary>
        [DataMember(Name = "viewerFileTimeoutInSeconds", EmitDefaultValue = false, Order = 4)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FilePreviews_ViewerFiles_ViewerFileTimeoutInSeconds",
         DefaultValue = 30)]
        [JsonMapping("ServerJson", "$.MFServer.PDFConverter.ViewerFileTimeoutInSeconds",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? ViewerFileTimeoutInSeconds { get; set; }

        // JSON mapping - END
    }
}
