/*
 * Client-side duplicate switches, mapped into ClientJson rather than ServerJson. Both are plain
 * bool, so with EmitDefaultValue false a value of false is omitted when serialized and cannot be
 * told apart from unset. The default of true is only what the editor offers.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Duplicates
{
    [DataContract]
    public class DuplicatesNode
    {
        [DataMember(Name = "newDialogEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "Duplicates_NewDialogEnabled", DefaultValue = true)]
        [JsonMapping("ClientJson", "$.MFClient.Duplicates.NewDialogEnabled")]
        public bool NewDialogEnabled { get; set; }

        [DataMember(Name = "explorerEnabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "Duplicates_ExplorerEnabled", DefaultValue = true)]
        [JsonMapping("ClientJson", "$.MFClient.Duplicates.ExplorerEnabled")]
        public bool ExplorerEnabled { get; set; }
    }
}
