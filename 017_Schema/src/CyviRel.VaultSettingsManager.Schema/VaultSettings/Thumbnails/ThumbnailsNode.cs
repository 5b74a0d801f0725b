/*
 * Describes the thumbnail settings in the vault settings editor. Each nullable property carries
 * editor metadata (label resources and a default), a data-contract name, and a JsonMapping path
 * into the server JSON section under $.MFServer.Thumbnail. FileFormats holds a list of nested
 * nodes. VaultSettingsSchema reaches this node through its Thumbnails property, and the node has
 * no logic of its own.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Thumbnails
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MFiles.VAF.Configuration;
    using CyviRel.VaultSettingsManager.Resources;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.Contexts;


    /// <summary>
    /// Members are nullable so an unset setting stays null, and EmitDefaultValue = false leaves a
    /// null member out when serialized. An explicit false or 0 is not the default of a nullable
    /// type, so it is still written.
    /// </summary>
    [DataContract]
    public class ThumbnailsNode
    {
        /// <summary>
        /// Order 1 and the next member's Order 2 put both ahead of the Order 99 members in
        /// serializers that honour DataMember.Order. DefaultValue = true is editor metadata only;
        /// the property itself starts null.
        /// </summary>
        [DataMember(Name = "enableFeature", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails_EnableFeature", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.Thumbnail.EnableFeature")]
        public bool? EnableFeature { get; set; }

        /// <summary>
        /// The JSON path is a literal, so renaming the property or data member leaves the mapped
        /// server key unchanged.
        /// </summary>
        [DataMember(Name = "allowClientSideThumbnailGeneration", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails_AllowClientSideThumbnailGeneration", DefaultValue = true)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.Thumbnail.AllowClientSideThumbnailGeneration")]
        public bool? AllowClientSideThumbnailGeneration { get; set; }

        /// <summary>
        /// ShowWhen looks among this node's sibling entries for the key
        /// generateThumbnailsInMfServer. It matches when that value is truthy or is '', false, 0 or
        /// zero-length; none of its cases lists a missing value. The mapped key spells MFServer in
        /// capitals while the data member uses MfServer.
        /// </summary>
        [DataMember(Name = "generateThumbnailsInMfServer", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails_GenerateThumbnailsInMfServer", DefaultValue = false, ShowWhen = ".parent._children{.key == 'generateThumbnailsInMfServer' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.Thumbnail.GenerateThumbnailsInMFServer")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public bool? GenerateThumbnailsInMfServer { get; set; }

        /// <summary>
        /// Integer editor with DefaultValue 256 and no Min or Max, so the editor is given no range
        /// for this value.
        /// </summary>
        [DataMember(Name = "thumbnailSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails_ThumbnailSize", DefaultValue = 256)]
        [JsonMapping(ConfigurationSectionContext.ServerJson, "$.MFServer.Thumbnail.ThumbnailSize")]
        public int? ThumbnailSize { get; set; }

        /// <summary>
        /// The private setter keeps callers working on the one list created by the initializer. An
        /// empty list is not null, so EmitDefaultValue = false still writes it as []. This member
        /// has no JsonMapping, and Security marks the system administrator level for changes.
        /// </summary>
        [DataMember(Name = "fileFormats", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Thumbnails_FileFormats")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SYSTEM_ADMINISTRATOR)]
        public List<FileFormats.FileFormatsNode> FileFormats { get; private set; } = new List<FileFormats.FileFormatsNode>();
    }
}
