/*
 * Enumerates every template section an email notification rule can address. These run from the
 * shared prolog and epilog, through the digest parts and the per-event subject and message pairs,
 * to the password-reset mail. Each member carries the same Label and HelpText placeholders plus a
 * distinct ResourceIdPrefix, from which the JSON configuration editor takes that member's text.
 * The numbers run without gaps from 0 to 41. The push-rule enum of the same name reuses these
 * values and prefixes for the sections it keeps.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;

using MFiles.VAF.Configuration.JsonEditor.ConfigurationElements;
using MFiles.VAF.Configuration.Logic;
using Newtonsoft.Json;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonEditor.ManagedVaultAccess;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.AdminConfigurations;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule
{
    /// <summary>
    /// There are 42 members with explicit values from 0 to 41. New members belong at the end, at
    /// 42, because the push-rule SectionTypes reuses these numbers, and a renumbered member would
    /// stop matching its counterpart there.
    /// </summary>
    public enum SectionTypes
    {
        /// <summary>
        /// Epilog takes 0 and prolog takes 1, so the numeric order should not be read as the order
        /// in which sections appear in a message.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesMessageEpilog")]
        MessageEpilog = 0,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesMessageProlog")]
        MessageProlog = 1,

        /// <summary>
        /// Values 2 through 5 are the four digest sections: subject, additional prolog, separator
        /// and additional epilog. The push-rule enum leaves out exactly this range.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesDigestMessageSubject")]
        DigestMessageSubject = 2,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesDigestMessageAdditionalProlog")]
        DigestMessageAdditionalProlog = 3,

        /// <summary>
        /// DigestMessageSeparator sits at 4, between the additional prolog at 3 and the additional
        /// epilog at 5.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesDigestMessageSeparator")]
        DigestMessageSeparator = 4,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesDigestMessageAdditionalEpilog")]
        DigestMessageAdditionalEpilog = 5,

        /// <summary>
        /// From 6 to 41 the members come in pairs: each even value is a subject, and the next odd
        /// value is its message. For example, EventCheckInSubject is 16 and EventCheckInMessage is
        /// 17, so for an even subject value s the matching message is s + 1.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventFileAccessedSubject")]
        EventFileAccessedSubject = 6,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventFileAccessedMessage")]
        EventFileAccessedMessage = 7,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectChangedSubject")]
        EventObjectChangedSubject = 8,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectChangedMessage")]
        EventObjectChangedMessage = 9,

        /// <summary>
        /// New object takes 10 and 11, after object changed at 8 and 9; rollback follows at 12 and
        /// 13.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventNewObjectSubject")]
        EventNewObjectSubject = 10,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventNewObjectMessage")]
        EventNewObjectMessage = 11,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventRollbackSubject")]
        EventRollbackSubject = 12,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventRollbackMessage")]
        EventRollbackMessage = 13,

        /// <summary>
        /// The check-out, check-in and undo-check-out events occupy 14 to 19, each with a subject
        /// then a message, in that order.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckOutSubject")]
        EventCheckOutSubject = 14,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckOutMessage")]
        EventCheckOutMessage = 15,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckInSubject")]
        EventCheckInSubject = 16,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckInMessage")]
        EventCheckInMessage = 17,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckOutUndoSubject")]
        EventCheckOutUndoSubject = 18,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckOutUndoMessage")]
        EventCheckOutUndoMessage = 19,

        /// <summary>
        /// Deletion and destruction events take 20 to 25: deleted object, destroyed version and
        /// destroyed object, each as a subject followed by a message.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectDeletedSubject")]
        EventObjectDeletedSubject = 20,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectDeletedMessage")]
        EventObjectDeletedMessage = 21,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectVersionDestroyedSubject")]
        EventObjectVersionDestroyedSubject = 22,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectVersionDestroyedMessage")]
        EventObjectVersionDestroyedMessage = 23,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectDestroyedSubject")]
        EventObjectDestroyedSubject = 24,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventObjectDestroyedMessage")]
        EventObjectDestroyedMessage = 25,

        /// <summary>
        /// The check-in request event takes 26 and 27, just ahead of the assignment group.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckInRequestSubject")]
        EventCheckInRequestSubject = 26,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventCheckInRequestMessage")]
        EventCheckInRequestMessage = 27,

        /// <summary>
        /// Assignment events span 28 to 35: new assignment, completed, approved and rejected, each
        /// as one subject and message pair.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentSubject")]
        EventAssignmentSubject = 28,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentMessage")]
        EventAssignmentMessage = 29,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentCompletedSubject")]
        EventAssignmentCompletedSubject = 30,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentCompletedMessage")]
        EventAssignmentCompletedMessage = 31,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentApprovedSubject")]
        EventAssignmentApprovedSubject = 32,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentApprovedMessage")]
        EventAssignmentApprovedMessage = 33,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentRejectedSubject")]
        EventAssignmentRejectedSubject = 34,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventAssignmentRejectedMessage")]
        EventAssignmentRejectedMessage = 35,

        /// <summary>
        /// State change is 36 and 37, and filter match is 38 and 39; 39 is the highest value the
        /// push-rule enum also defines.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventStateChangedSubject")]
        EventStateChangedSubject = 36,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventStateChangedMessage")]
        EventStateChangedMessage = 37,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventMatchesFilterSubject")]
        EventMatchesFilterSubject = 38,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesEventMatchesFilterMessage")]
        EventMatchesFilterMessage = 39,

        /// <summary>
        /// PasswordResetSubject at 40 and PasswordResetMessage at 41 exist only in this email enum,
        /// and 41 is the highest value here.
        /// </summary>
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesPasswordResetSubject")]
        PasswordResetSubject = 40,

        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Section_Types_NotificationTemplatesPasswordResetMessage")]
        PasswordResetMessage = 41
    }
}
