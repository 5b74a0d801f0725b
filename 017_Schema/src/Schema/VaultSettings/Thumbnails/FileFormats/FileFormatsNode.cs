/*
 * Describes one entry of the thumbnail file format list. Each property maps through a [*] path to
 * the matching field of every element of $.MFServer.Thumbnail.FileFormats. The extension names the
 * entry in the editor, and a generated GUID identifies the element.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Thumbnails.FileFormats
{
    [DataContract]
    [JsonConfEditor(NameMember = "ext")]
    public class FileFormatsNode
    {
        /// <summary>
        /// NameMember on the class refers to this member, so the editor names each list item by its
        /// ext value. Order 1 writes it first.
        /// </summary>
        [DataMember(Name = "ext", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Thumbnails_FileFormats_Ext")]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.Thumbnail.FileFormats[*].Ext",
            JsonListMappingMode.Default)]
        public string Ext { get; set; }

        [DataMember(Name = "allowThumbnailGeneration", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Thumbnails_FileFormats_AllowThumbnailGeneration",
            DefaultValue = true)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.Thumbnail.FileFormats[*].AllowThumbnailGeneration",
            JsonListMappingMode.Default)]
        public bool? AllowThumbnailGeneration { get; set; }

        /// <summary>
        /// Each new instance gets a fresh GUID string in the 36-character hyphenated form. The
        /// field is hidden and required, ClearOnCopy is set on it, and its value passes through
        /// ArrayElementGuidMapper for the ServerJson mapping.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true)]
        [JsonMapping(
            "ServerJson",
            "$.MFServer.Thumbnail.FileFormats[*].ArrayElementGuid",
            JsonListMappingMode.Default)]
        [JsonValueMapper(
            typeof(ArrayElementGuidMapper),
            "ServerJson")]
        public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
    }
}
