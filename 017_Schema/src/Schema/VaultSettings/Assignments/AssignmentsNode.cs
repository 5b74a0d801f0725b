/*
 * Describes the assignments part of the vault settings as one list of PermissionsNode entries,
 * with no server JSON mapping of its own.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Assignments.Permissions;
using MFiles.VAF.Configuration;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Assignments
{
    [DataContract]
    public class AssignmentsNode
    {
        /// <summary>
        /// The initializer gives each new node an empty list, and because an empty list is not
        /// null, EmitDefaultValue = false still writes it.
        /// </summary>
        [DataMember(Name = "permissions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         ChildName = "$$$__ChildLabel",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "Assignments_Permissions")]
        public List<PermissionsNode> Permissions { get; private set; } = new List<PermissionsNode>();
    }
}
