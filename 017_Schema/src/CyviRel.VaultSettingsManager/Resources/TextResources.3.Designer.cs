namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is checked out..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event check-out notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a document is checked out.If you leave this value blank, the &apos;Event check-out email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event check-out email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is returned to its previous state after a check-out event (check-out is cancelled)..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutUndoMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutUndoMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event check-out cancellation notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutUndoMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutUndoMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a document is returned to its previous state after a check-out event (check-out is cancelled).If you leave this value blank, the &apos;Event check-out cancellation email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutUndoSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutUndoSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event check-out cancellation email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventCheckOutUndoSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventCheckOutUndoSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is viewed (e.g. read)..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventFileAccessedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventFileAccessedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event document access notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventFileAccessedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventFileAccessedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a document is viewed (e.g. read).If you leave this value blank, the &apos;Event document access email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventFileAccessedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventFileAccessedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event document access email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventFileAccessedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventFileAccessedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where an object newly matches a filter..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventMatchesFilterMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventMatchesFilterMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event matches saved search notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventMatchesFilterMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventMatchesFilterMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where an object newly matches a filter.If you leave this value blank, the &apos;Event matches saved search email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventMatchesFilterSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventMatchesFilterSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event matches saved search email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventMatchesFilterSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventMatchesFilterSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is created..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventNewObjectMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventNewObjectMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object created notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventNewObjectMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventNewObjectMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where an object is created.If you leave this value blank, the &apos;Event object created email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventNewObjectSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventNewObjectSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object created email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventNewObjectSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventNewObjectSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is changed..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectChangedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectChangedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object modified notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectChangedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectChangedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a document is changed.If you leave this value blank, the &apos;Event object modified email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectChangedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectChangedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object modified email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectChangedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectChangedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is deleted..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDeletedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDeletedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object deleted notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDeletedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDeletedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where an object is deleted.If you leave this value blank, the &apos;Event object deleted email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDeletedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDeletedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object deleted email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDeletedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDeletedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a document is destroyed..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDestroyedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDestroyedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object destroyed notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDestroyedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDestroyedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where an object is destroyed.If you leave this value blank, the &apos;Event object destroyed email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDestroyedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDestroyedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object destroyed email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectDestroyedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectDestroyedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a specific version of a document is destroyed..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectVersionDestroyedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectVersionDestroyedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object version destroyed notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectVersionDestroyedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectVersionDestroyedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a specific version of a document is destroyed.If you leave this value blank, the &apos;Event object version destroyed email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectVersionDestroyedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectVersionDestroyedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event object version destroyed email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventObjectVersionDestroyedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventObjectVersionDestroyedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a specific version of a document is made the latest version (e.g. a version is rolled back)..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventRollbackMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventRollbackMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event version roll back notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventRollbackMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventRollbackMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a specific version of a document is made the latest version (e.g. a version is rolled back).If you leave this value blank, the &apos;Event version roll back email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventRollbackSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventRollbackSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event version roll back email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventRollbackSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventRollbackSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The message of a message notification for an event where a workflow state of a document changes..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventStateChangedMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventStateChangedMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event workflow state changed notification message.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventStateChangedMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventStateChangedMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of an email notification for an event where a workflow state of a document changes.If you leave this value blank, the &apos;Event workflow state changed email notification subject&apos; specified in Settings &gt; Notification Templates is used..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventStateChangedSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventStateChangedSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event workflow state changed email notification subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesEventStateChangedSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesEventStateChangedSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The epilog used in the body of all notification messages..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesMessageEpilog__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesMessageEpilog__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message epilog.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesMessageEpilog__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesMessageEpilog__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The prolog used in the body of all notification messages..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesMessageProlog__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesMessageProlog__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message prolog.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesMessageProlog__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesMessageProlog__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The body used in an email sent to a user account when the user requests a password reset..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesPasswordResetMessage__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesPasswordResetMessage__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password reset email body.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesPasswordResetMessage__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesPasswordResetMessage__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject used in an email sent to a user account when the user requests a password reset..
        /// </summary>
        internal static string Section_Types_NotificationTemplatesPasswordResetSubject__HelpText {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesPasswordResetSubject__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password reset email subject.
        /// </summary>
        internal static string Section_Types_NotificationTemplatesPasswordResetSubject__Label {
            get {
                return ResourceManager.GetString("Section_Types_NotificationTemplatesPasswordResetSubject__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vault&apos;s electronic signature functionality, as well as some other settings regarding vault security..
        /// </summary>
        internal static string Security__HelpText {
            get {
                return ResourceManager.GetString("Security__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security.
        /// </summary>
        internal static string Security__Label {
            get {
                return ResourceManager.GetString("Security__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allows users to change their login names while complying with 21 CFR Part 11 regulations..
        /// </summary>
        internal static string Security_AllowLoginNameChangeWith21CfrPart11Compliance__HelpText {
            get {
                return ResourceManager.GetString("Security_AllowLoginNameChangeWith21CfrPart11Compliance__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow login name changes while using 21 CFR Part 11.
        /// </summary>
        internal static string Security_AllowLoginNameChangeWith21CfrPart11Compliance__Label {
            get {
                return ResourceManager.GetString("Security_AllowLoginNameChangeWith21CfrPart11Compliance__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electronic signatures..
        /// </summary>
        internal static string Security_ElectronicSignatures__HelpText {
            get {
                return ResourceManager.GetString("Security_ElectronicSignatures__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electronic signatures.
        /// </summary>
        internal static string Security_ElectronicSignatures__Label {
            get {
                return ResourceManager.GetString("Security_ElectronicSignatures__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The amount of time in seconds user accounts are allowed to electronically sign documents with the same username and password during an electronic signature session..
        /// </summary>
        internal static string Security_ElectronicSignatures_MaxElectronicSignatureSessionLengthInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Security_ElectronicSignatures_MaxElectronicSignatureSessionLengthInSeconds__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electronic signature session timeout.
        /// </summary>
        internal static string Security_ElectronicSignatures_MaxElectronicSignatureSessionLengthInSeconds__Label {
            get {
                return ResourceManager.GetString("Security_ElectronicSignatures_MaxElectronicSignatureSessionLengthInSeconds__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key management configuration (Key Vaults)..
        /// </summary>
        internal static string Security_ExternalKeyVaults__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key management configuration (Key Vaults).
        /// </summary>
        internal static string Security_ExternalKeyVaults__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ID of the external encryption key vault that is used to store new encryption keys..
        /// </summary>
        internal static string Security_ExternalKeyVaults_ExternalKeyVaultForNewEncryptionKeys__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_ExternalKeyVaultForNewEncryptionKeys__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External key vault for new keys.
        /// </summary>
        internal static string Security_ExternalKeyVaults_ExternalKeyVaultForNewEncryptionKeys__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_ExternalKeyVaultForNewEncryptionKeys__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Vaults..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults__ChildLabel {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External key vaults..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Vaults.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ID of the client that M-Files Server uses to access the external key vault that contains the encryption keys. (Applies to Azure Key Vault, for example).
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ClientId__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ClientId__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault client ID.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ClientId__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ClientId__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The password that M-Files Server uses to access the external key vault that contains the encryption keys. (For example, the client secret for Azure Key Vault).
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ClientSecret__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ClientSecret__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault client secret.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ClientSecret__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ClientSecret__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name of the external key vault property that determines where the encrypted content is stored..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_Name__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_Name__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault name.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_Name__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_Name__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type of the object associated with this external key vault, such as Keys or Secrets, depending on the external key vault&apos;s implementation..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ObjectType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault object type.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_ObjectType__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_ObjectType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The external key vault type: &apos;AzureKeyVault&apos; for Azure Key Vault..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_Type__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_Type__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault type.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_Type__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_Type__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The vault ID of the vault instance whose property definition is used to access the external key vault..
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_VaultId__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_VaultId__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key vault instance GUID.
        /// </summary>
        internal static string Security_ExternalKeyVaults_KeyVaults_VaultId__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_KeyVaults_VaultId__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines how long during its use M-Files Server stores the encryption keys it retrieves from the external key vault..
        /// </summary>
        internal static string Security_ExternalKeyVaults_MaximumKeyCacheTimeInMinutes__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_MaximumKeyCacheTimeInMinutes__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum encryption key cache time.
        /// </summary>
        internal static string Security_ExternalKeyVaults_MaximumKeyCacheTimeInMinutes__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_MaximumKeyCacheTimeInMinutes__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines the minimum interval which is allowed between requests for encryption key material from the external key vault..
        /// </summary>
        internal static string Security_ExternalKeyVaults_UpdateKeyCacheTimeInMinutes__HelpText {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_UpdateKeyCacheTimeInMinutes__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key update interval.
        /// </summary>
        internal static string Security_ExternalKeyVaults_UpdateKeyCacheTimeInMinutes__Label {
            get {
                return ResourceManager.GetString("Security_ExternalKeyVaults_UpdateKeyCacheTimeInMinutes__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether or not sensitive configuration values are obfuscated in various views, such as Vault Settings Manager, Vault Security Configuration Sync Tool, and the XML output of the &apos;Get vault structure XML&apos; operation..
        /// </summary>
        internal static string Security_MfadminSensitiveInfo__HelpText {
            get {
                return ResourceManager.GetString("Security_MfadminSensitiveInfo__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mfadmin sensitive info.
        /// </summary>
        internal static string Security_MfadminSensitiveInfo__Label {
            get {
                return ResourceManager.GetString("Security_MfadminSensitiveInfo__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If set to &apos;true&apos;, sensitive information is REMOVED. If set to &apos;false&apos;, sensitive fields are only obfuscated, but can still be modified. Note: this setting will not obfuscate sensitive information that is already existing..
        /// </summary>
        internal static string Security_MfadminSensitiveInfo_Hide__HelpText {
            get {
                return ResourceManager.GetString("Security_MfadminSensitiveInfo_Hide__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obfuscate sensitive information.
        /// </summary>
        internal static string Security_MfadminSensitiveInfo_Hide__Label {
            get {
                return ResourceManager.GetString("Security_MfadminSensitiveInfo_Hide__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnail generation configuration..
        /// </summary>
        internal static string Thumbnails__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnail generation.
        /// </summary>
        internal static string Thumbnails__Label {
            get {
                return ResourceManager.GetString("Thumbnails__Label", resourceCulture);
            }
        }
        
        internal static string Thumbnails_AllowClientSideThumbnailGeneration__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_AllowClientSideThumbnailGeneration__HelpText", resourceCulture);
            }
        }
        
        internal static string Thumbnails_AllowClientSideThumbnailGeneration__Label {
            get {
                return ResourceManager.GetString("Thumbnails_AllowClientSideThumbnailGeneration__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether thumbnail generation permission can be enabled in permission sets.
        ///
        ///Thumbnail generation is a new feature in M-Files 20.2. The configuration setting is enabled by default after M-Files Server upgrade so that vault users can enable the permission individually.
        ///
        ///The administrator can change the default configuration setting value via vault settings, for example when a vault is created with M-Files Admin tool..
        /// </summary>
        internal static string Thumbnails_EnableFeature__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_EnableFeature__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable thumbnail generation.
        /// </summary>
        internal static string Thumbnails_EnableFeature__Label {
            get {
                return ResourceManager.GetString("Thumbnails_EnableFeature__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User defined file formats..
        /// </summary>
        internal static string Thumbnails_FileFormats__ChildLabel {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file formats that can have thumbnails in the client&apos;s file cache. You can include the names of external applications that have their own toplevel object type.
        ///
        ///Note: These formats must map to an available thumbnailer via the File-Formats.ini file in the server's program data folder..
        /// </summary>
        internal static string Thumbnails_FileFormats__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User defined file formats.
        /// </summary>
        internal static string Thumbnails_FileFormats__Label {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether it is allowed for the client to generate thumbnails from a custom file format..
        /// </summary>
        internal static string Thumbnails_FileFormats_AllowThumbnailGeneration__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats_AllowThumbnailGeneration__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow thumbnail generation.
        /// </summary>
        internal static string Thumbnails_FileFormats_AllowThumbnailGeneration__Label {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats_AllowThumbnailGeneration__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File extension name.
        /// </summary>
        internal static string Thumbnails_FileFormats_Ext__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats_Ext__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File extension.
        /// </summary>
        internal static string Thumbnails_FileFormats_Ext__Label {
            get {
                return ResourceManager.GetString("Thumbnails_FileFormats_Ext__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether thumbnail generation is handled by the client or M-Files Server..
        /// </summary>
        internal static string Thumbnails_GenerateThumbnailsInMfServer__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_GenerateThumbnailsInMfServer__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate thumbnails on M-Files Server.
        /// </summary>
        internal static string Thumbnails_GenerateThumbnailsInMfServer__Label {
            get {
                return ResourceManager.GetString("Thumbnails_GenerateThumbnailsInMfServer__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnail size limit. Files resolving to size larger than this will create an error thumbnail (img.png icon)..
        /// </summary>
        internal static string Thumbnails_ThumbnailSize__HelpText {
            get {
                return ResourceManager.GetString("Thumbnails_ThumbnailSize__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thumbnail size limit.
        /// </summary>
        internal static string Thumbnails_ThumbnailSize__Label {
            get {
                return ResourceManager.GetString("Thumbnails_ThumbnailSize__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The object titles that can have message in more than one language enabled and customized..
        /// </summary>
        internal static string TranslatableTitles__HelpText {
            get {
                return ResourceManager.GetString("TranslatableTitles__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translatable object titles.
        /// </summary>
        internal static string TranslatableTitles__Label {
            get {
                return ResourceManager.GetString("TranslatableTitles__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List of object types that can have their titles be filled in different language..
        /// </summary>
        internal static string TranslatableTitles_TranslatedObjectTypes__ChildLabel {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedObjectTypes__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determined which object types can have their name (title) to be filled in in different languages..
        /// </summary>
        internal static string TranslatableTitles_TranslatedObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedObjectTypes__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translated object types.
        /// </summary>
        internal static string TranslatableTitles_TranslatedObjectTypes__Label {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedObjectTypes__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List of title properties for each object type in different language..
        /// </summary>
        internal static string TranslatableTitles_TranslatedTitleProperties__ChildLabel {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedTitleProperties__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determine languages and title translations for each object types among translatable titles property that are displayed in a different language. If none is defined nothing is translated..
        /// </summary>
        internal static string TranslatableTitles_TranslatedTitleProperties__HelpText {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedTitleProperties__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translated title properties for each object type.
        /// </summary>
        internal static string TranslatableTitles_TranslatedTitleProperties__Label {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedTitleProperties__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language code to translate to. If no language is defined, then none is translated..
        /// </summary>
        internal static string TranslatableTitles_TranslatedTitleProperties_LanguageCode__Label {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedTitleProperties_LanguageCode__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translate title property.
        /// </summary>
        internal static string TranslatableTitles_TranslatedTitleProperties_Title_property__Label {
            get {
                return ResourceManager.GetString("TranslatableTitles_TranslatedTitleProperties_Title_property__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functionality regarding the import of user groups that are defined in Active Directory, as well as user password and privilege defaults..
        /// </summary>
        internal static string UserGroups__HelpText {
            get {
                return ResourceManager.GetString("UserGroups__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User groups.
        /// </summary>
        internal static string UserGroups__Label {
            get {
                return ResourceManager.GetString("UserGroups__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration regarding importing Active Directory users..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active Directory importing.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout value in seconds used while importing Active Directory users..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_AdsiTimeout__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_AdsiTimeout__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active Directory timeout.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_AdsiTimeout__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_AdsiTimeout__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether it is allowed to import an Active Directory user with same name as an already removed one..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_AllowUserUndeletionByADSync__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_AllowUserUndeletionByADSync__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow the undeletion of user by Active Directory synchronization.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_AllowUserUndeletionByADSync__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_AllowUserUndeletionByADSync__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether members of an Active Directory group that have their access privileges defined via foreign users are imported..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_IncludeForeignSecurityPrincipalsInGroups__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_IncludeForeignSecurityPrincipalsInGroups__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include foreign members of synchronized Active Directory groups.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_IncludeForeignSecurityPrincipalsInGroups__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_IncludeForeignSecurityPrincipalsInGroups__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether members of an Active Directory groups that are located in other forest are included..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_IncludeMembersOfGroupsLocatedInOtherForests__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_IncludeMembersOfGroupsLocatedInOtherForests__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include members of synchronized Active Directory groups located in other forests.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_IncludeMembersOfGroupsLocatedInOtherForests__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_IncludeMembersOfGroupsLocatedInOtherForests__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines the maximum number of users that can be found per group: Useful for controlling large directory groups..
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_MaxUserCountFromGroup__HelpText {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_MaxUserCountFromGroup__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of users that can be taken in from an Active Directory group.
        /// </summary>
        internal static string UserGroups_ActiveDirectoryImporting_MaxUserCountFromGroup__Label {
            get {
                return ResourceManager.GetString("UserGroups_ActiveDirectoryImporting_MaxUserCountFromGroup__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functionality regarding the use and behavior of vault applications..
        /// </summary>
        internal static string VaultApplications__HelpText {
            get {
                return ResourceManager.GetString("VaultApplications__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vault applications.
        /// </summary>
        internal static string VaultApplications__Label {
            get {
                return ResourceManager.GetString("VaultApplications__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether external applications can be opened within a vault..
        /// </summary>
        internal static string VaultApplications_AllowExtensionApplications__HelpText {
            get {
                return ResourceManager.GetString("VaultApplications_AllowExtensionApplications__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow extension applications.
        /// </summary>
        internal static string VaultApplications_AllowExtensionApplications__Label {
            get {
                return ResourceManager.GetString("VaultApplications_AllowExtensionApplications__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enables the user to open vault using .NET without using the M-Files Desktop. NOTE that the administrator must enable this setting manually via Vault Settings Manager or VaultSettingsTool.exe..
        /// </summary>
        internal static string VaultApplications_EnableManagedObjectBridge__HelpText {
            get {
                return ResourceManager.GetString("VaultApplications_EnableManagedObjectBridge__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable managed object bridge.
        /// </summary>
        internal static string VaultApplications_EnableManagedObjectBridge__Label {
            get {
                return ResourceManager.GetString("VaultApplications_EnableManagedObjectBridge__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default (if applicable).
        /// </summary>
        internal static string VaultSettings_UseOption_Default__Label {
            get {
                return ResourceManager.GetString("VaultSettings_UseOption_Default__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not use (if applicable).
        /// </summary>
        internal static string VaultSettings_UseOption_DoNotUse__Label {
            get {
                return ResourceManager.GetString("VaultSettings_UseOption_DoNotUse__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use.
        /// </summary>
        internal static string VaultSettings_UseOption_Use__Label {
            get {
                return ResourceManager.GetString("VaultSettings_UseOption_Use__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage vault related settings.
        /// </summary>
        internal static string VaultSettingsDomainNode__Dashboard_P2 {
            get {
                return ResourceManager.GetString("VaultSettingsDomainNode__Dashboard_P2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vault Settings.
        /// </summary>
        internal static string VaultSettingsDomainNode__Description {
            get {
                return ResourceManager.GetString("VaultSettingsDomainNode__Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vault Settings.
        /// </summary>
        internal static string VaultSettingsDomainNode__Label {
            get {
                return ResourceManager.GetString("VaultSettingsDomainNode__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration regarding the functionality of vault views and their management..
        /// </summary>
        internal static string Views__HelpText {
            get {
                return ResourceManager.GetString("Views__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Views.
        /// </summary>
        internal static string Views__Label {
            get {
                return ResourceManager.GetString("Views__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determines whether the &apos;BeforeReturnView&apos; triggering event is invoked or not.
        ///
        ///Disabling triggering can improve vault performance, especially when the vault is in multidatabase environment. By default the triggering is enabled..
        /// </summary>
        internal static string Views_BeforeReturnViewTriggering__HelpText {
            get {
                return ResourceManager.GetString("Views_BeforeReturnViewTriggering__HelpText", resourceCulture);
            }
        }
    }
}
