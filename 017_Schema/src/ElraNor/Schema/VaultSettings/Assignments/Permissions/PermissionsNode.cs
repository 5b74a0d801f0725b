using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using MFilesAPI;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Assignments.Permissions
{
    /// <summary>
    /// A container for the Assignments Permissions node.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "class", HelpText = "Class-specific permission settings for assignments.")]
    public class PermissionsNode
    {
        /// <summary>
        /// Sets the class for the permission.
        /// </summary>
        [DataMember(Name = "class", EmitDefaultValue = false, Order = 1)]
        [MFClass(ObjectType = MFBuiltInObjectType.MFBuiltInObjectTypeAssignment)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_Class",
            IsRequired = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].ClassID")]
        public MFIdentifier Class { get; set; }

        /// <summary>
        /// Sets the value for allowing the ability to add a new assignee.
        /// </summary>
        [DataMember(Name = "canAddNewAssignees", EmitDefaultValue = false, Order = 99)]

        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanAddNewAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanAddNewAssignees")]
        public bool? CanAddNewAssignees { get; set; }

        /// <summary>
        /// Sets the value for allowing the user to change assignees.
        /// </summary>
        [DataMember(Name = "canChangeAssignees", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanChangeAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanChangeAssignees")]
        public bool? CanChangeAssignees { get; set; }

        /// <summary>
        /// Sets the value for completing an assignment on behalf of another user.
        /// </summary>

        [DataMember(Name = "canCompleteOnBehalfOfAssignee", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanCompleteOnBehalfOfAssignee",
            DefaultValue = true,
            Hidden = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanCompleteOnBehalfOfAssignee")]
        public bool? CanCompleteOnBehalfOfAssignee { get; set; }

        /// <summary>
        /// Sets the value for the object creator allowing new assignees.
        /// </summary>
        [DataMember(Name = "createdByUserCanAddNewAssignees", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CreatedByUserCanAddNewAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CreatedByUserCanAddNewAssignees")]
        public bool? CreatedByUserCanAddNewAssignees { get; set; }

        /// <summary>
        /// Sets the value for the object creator allowing change of assignees.
        /// </summary>
        [DataMember(Name = "createdByUserCanChangeAssignees", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CreatedByUserCanChangeAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CreatedByUserCanChangeAssignees")]
        public bool? CreatedByUserCanChangeAssignees { get; set; }

        /// <summary>
        /// Sets the value for the object creator allowing the completing of the assignment on behalf of another user.
        /// </summary>
        [DataMember(Name = "createdByUserCanCompleteOnBehalfOfAssignee", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CreatedByUserCanCompleteOnBehalfOfAssignee",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CreatedByUserCanCompleteOnBehalfOfAssignee")]
        public bool? CreatedByUserCanCompleteOnBehalfOfAssignee { get; set; }

        /// <summary>
        /// Sets the value for the object creator allowing the removal of an assignee.
        /// </summary>
        [DataMember(Name = "createdByUserCanRemoveAssignees", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CreatedByUserCanRemoveAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CreatedByUserCanRemoveAssignees")]
        public bool? CreatedByUserCanRemoveAssignees { get; set; }

        /// <summary>
        /// Sets the value for the creator by user allowing the reverting of an assignee completion.
        /// </summary>
        [DataMember(Name = "createdByUserCanRevertAssigneeCompletion", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CreatedByUserCanRevertAssigneeCompletion",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CreatedByUserCanRevertAssigneeCompletion")]
        public bool? CreatedByUserCanRevertAssigneeCompletion { get; set; }

        /// <summary>
        /// Sets the value for self allowing the delegation of an active assignee status.
        /// </summary>
        [DataMember(Name = "canDelegateSelf", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanDelegateSelf",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanDelegateSelf")]
        public bool? CanDelegateSelf { get; set; }

        /// <summary>
        /// Sets the value for the ability to remove an assignee.
        /// </summary>
        [DataMember(Name = "canRemoveAssignees", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRemoveAssignees",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRemoveAssignees")]
        public bool? CanRemoveAssignees { get; set; }

        /// <summary>
        /// Sets the value for self allowing the removal of themselves as an assignee.
        /// </summary>
        [DataMember(Name = "canRemoveSelf", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRemoveSelf",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRemoveSelf")]
        public bool? CanRemoveSelf { get; set; }

        /// <summary>
        /// Sets the value for self allowing the reverting of completed assignee status.
        /// </summary>
        [DataMember(Name = "canRevertAssigneeCompletion", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRevertAssigneeCompletion",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRevertAssigneeCompletion")]
        public bool? CanRevertAssigneeCompletion { get; set; }

        /// <summary>
        /// Sets the value for self allowing the reverting of the status as themselves.
        /// </summary>
        [DataMember(Name = "canRevertSelf", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRevertSelf",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRevertSelf")]
        public bool? CanRevertSelf { get; set; }

        /// <summary>
        /// Sets the value for replacement of the current assignee resulting in completion.
        /// </summary>
        [DataMember(Name = "canCompleteSubstitutedBy", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanCompleteSubstitutedBy",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanCompleteSubstitutedBy")]
        public bool? CanCompleteSubstitutedBy { get; set; }

        /// <summary>
        /// Sets the setting for replacing an assignment to be completed by another user.
        /// </summary>
        [DataMember(Name = "canDelegateSubstitutedBy", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanDelegateSubstitutedBy",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanDelegateSubstitutedBy")]
        public bool? CanDelegateSubstitutedBy { get; set; }

        /// <summary>
        /// Sets the value for the allowing the removal of any assignees who would be substituted by another user.
        /// </summary>
        [DataMember(Name = "canRemoveSubstitutedBy", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRemoveSubstitutedBy",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRemoveSubstitutedBy")]
        public bool? CanRemoveSubstitutedBy { get; set; }

        /// <summary>
        /// Sets the value for the setting to allow the reverting of the completion of an assignment by another user who was substituted.
        /// </summary>
        [DataMember(Name = "canRevertSubstitutedBy", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Assignments_Permissions_CanRevertSubstitutedBy",
            DefaultValue = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].CanRevertSubstitutedBy")]
        public bool? CanRevertSubstitutedBy { get; set; }

        /* Schema only parameters. */
        /// <summary>
        /// Gets the arrayElementGuid which is required for the JsonEditor setup, not within the Vault - Server JSON.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true
            )]
        [JsonMapping("ServerJson", "$.MFServer.Options.AssignmentPermissions[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
