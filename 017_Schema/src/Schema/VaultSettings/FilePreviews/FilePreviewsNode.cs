/*
 * Wraps ViewerFilesNode as the file previews section; it adds editor metadata only, while the
 * server paths come from the mappings inside ViewerFilesNode.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.FilePreviews.ViewerFiles;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.FilePreviews
{
    [DataContract]
    public class FilePreviewsNode
    {
        [DataMember(Name = "viewerFiles", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FilePreviews_ViewerFiles")]
        public ViewerFilesNode ViewerFiles { get; set; }
    }
}
