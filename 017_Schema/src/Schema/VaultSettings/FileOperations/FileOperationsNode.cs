/*
 * Groups the file operation settings: a nested CopyingNode, which has no mapping here and relies
 * on the JsonMapping attributes inside it, plus two options mapped straight to $.MFServer paths.
 * The Security attributes split change levels: VaultAdministration for the copying block,
 * NamedUserOrService for the two check-in options.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.FileOperations.Copying;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.FileOperations
{
    [DataContract]
    public class FileOperationsNode
    {
        /// <summary>
        /// The ShowWhen filter matches this member's entry when its value is an object, false, 0 or
        /// empty, so only a null Copying fails it; null is also left out of the output.
        /// </summary>
        [DataMember(Name = "copying", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FileOperations_Copying",
         ShowWhen = ".parent._children{.key == 'copying' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdministration)]
        public CopyingNode Copying { get; set; }

        /// <summary>
        /// No initializer, so this list stays null until set, and a null list is omitted from the
        /// output.
        /// </summary>
        [DataMember(Name = "updateMetadataInFileOnCheckInSupportedExtensions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         ChildName = "$$$__ChildLabel",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions")]
        [JsonMapping("ServerJson", "$.MFServer.UpdateMetadataInFileOnCheckInSupportedExtensions",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        [Security(ChangeBy = SecurityAttribute.UserLevel.NamedUserOrService)]
        public List<String> UpdateMetadataInFileOnCheckInSupportedExtensions { get; set; }

        /// <summary>
        /// Non-nullable, unlike most options in this schema: false is both the initial value and
        /// the type default, so with EmitDefaultValue = false a false setting is never written and
        /// only true appears in the output.
        /// </summary>
        [DataMember(Name = "updateMetadataInFileOnCheckInBeforeEventHandlers", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "FileOperations_UpdateMetadataInFileOnCheckInBeforeEventHandlers",
         DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFServer.UpdateMetadataInFileOnCheckInBeforeEventHandlers",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        [Security(ChangeBy = SecurityAttribute.UserLevel.NamedUserOrService)]
        public bool UpdateMetadataInFileOnCheckInBeforeEventHandlers { get; set; } = false;
    }
}
