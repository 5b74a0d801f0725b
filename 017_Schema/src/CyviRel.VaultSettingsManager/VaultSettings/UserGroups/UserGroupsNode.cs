/*
 * Groups the user and group settings of the vault settings editor; its single member nests the
 * Active Directory import node.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.UserGroups
{
    using CyviRel.VaultSettingsManager.Resources;
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.Contexts;
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserGroupsNode
    {
        /// <summary>
        /// This member has no JsonMapping; the mapped keys live in ActiveDirectoryImportingNode,
        /// whose ResourceIdPrefix values extend the UserGroups_ActiveDirectoryImporting prefix used
        /// here.
        /// </summary>
        [DataMember(Name = "activeDirectoryImporting", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "UserGroups_ActiveDirectoryImporting")]
        public ActiveDirectoryImporting.ActiveDirectoryImportingNode ActiveDirectoryImporting { get; set; }
    }
}
