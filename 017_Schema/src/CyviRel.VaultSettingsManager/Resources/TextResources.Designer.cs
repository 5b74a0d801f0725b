namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        internal static string Database_RetryBehavior_DatabaseRetryLogLevel__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_DatabaseRetryLogLevel__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_DatabaseRetryLogLevel__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_DatabaseRetryLogLevel__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Eighth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Eighth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Eighth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Eighth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Fifth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Fifth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Fifth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Fifth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_First__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_First__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_First__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_First__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Fourth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Fourth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Fourth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Fourth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Ninth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Ninth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Ninth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Ninth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Second__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Second__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Second__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Second__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Seventh__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Seventh__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Seventh__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Seventh__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Sixth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Sixth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Sixth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Sixth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Tenth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Tenth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Tenth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Tenth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Third__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Third__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_LongWaitPeriods_Third__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_LongWaitPeriods_Third__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_RetryLogginLevel_LogAllRetries__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_RetryLogginLevel_LogAllRetries__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_RetryLogginLevel_LogConnectionPoolSwitches__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_RetryLogginLevel_LogConnectionPoolSwitches__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_RetryLogginLevel_NoLogging__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_RetryLogginLevel_NoLogging__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods__ChildLabel {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Fifth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Fifth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Fifth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Fifth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_First__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_First__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_First__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_First__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Fourth__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Fourth__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Fourth__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Fourth__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Second__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Second__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Second__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Second__Label", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Third__HelpText {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Third__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_RetryBehavior_ShortWaitPeriods_Third__Label {
            get {
                return ResourceManager.GetString("Database_RetryBehavior_ShortWaitPeriods_Third__Label", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching__HelpText {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching__Label {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching__Label", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_BatchingOfSqlCommands__HelpText {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_BatchingOfSqlCommands__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_BatchingOfSqlCommands__Label {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_BatchingOfSqlCommands__Label", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_CanCacheBatchQuery__HelpText {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_CanCacheBatchQuery__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_CanCacheBatchQuery__Label {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_CanCacheBatchQuery__Label", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_MaxSqlCommandsPerBatch__HelpText {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_MaxSqlCommandsPerBatch__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_SqlCommandBatching_MaxSqlCommandsPerBatch__Label {
            get {
                return ResourceManager.GetString("Database_SqlCommandBatching_MaxSqlCommandsPerBatch__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification__Label {
            get {
                return ResourceManager.GetString("Database_Verification__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Errors__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Errors__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfObjectsForError__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfObjectsForError__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfObjectsForError__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfObjectsForError__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfObjectVersionsForError__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfObjectVersionsForError__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfObjectVersionsForError__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfObjectVersionsForError__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfPhysicalDataFileVersionsForError__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfPhysicalDataFileVersionsForError__HelpText" +
                        "", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Errors_MaxNumberOfPhysicalDataFileVersionsForError__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Errors_MaxNumberOfPhysicalDataFileVersionsForError__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructure__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructure__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructure__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__ChildLabel {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__ChildLabel" +
                        "", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__HelpText" +
                        "", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__ChildLabel {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__ChildLabel" +
                        "", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__HelpText" +
                        "", resourceCulture);
            }
        }
        
        internal static string Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__Label {
            get {
                return ResourceManager.GetString("Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls__Label", resourceCulture);
            }
        }
        
        internal static string Database_Verification_TakeVaultOffline__HelpText {
            get {
                return ResourceManager.GetString("Database_Verification_TakeVaultOffline__HelpText", resourceCulture);
            }
        }
        
        internal static string Database_Verification_TakeVaultOffline__Label {
            get {
                return ResourceManager.GetString("Database_Verification_TakeVaultOffline__Label", resourceCulture);
            }
        }
        
        internal static string DocumentComparison__HelpText {
            get {
                return ResourceManager.GetString("DocumentComparison__HelpText", resourceCulture);
            }
        }
        
        internal static string DocumentComparison__Label {
            get {
                return ResourceManager.GetString("DocumentComparison__Label", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_CompareServerApiKey__HelpText {
            get {
                return ResourceManager.GetString("DocumentComparison_CompareServerApiKey__HelpText", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_CompareServerApiKey__Label {
            get {
                return ResourceManager.GetString("DocumentComparison_CompareServerApiKey__Label", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_CompareServerUri__HelpText {
            get {
                return ResourceManager.GetString("DocumentComparison_CompareServerUri__HelpText", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_CompareServerUri__Label {
            get {
                return ResourceManager.GetString("DocumentComparison_CompareServerUri__Label", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_Enabled__HelpText {
            get {
                return ResourceManager.GetString("DocumentComparison_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string DocumentComparison_Enabled__Label {
            get {
                return ResourceManager.GetString("DocumentComparison_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string Duplicates__HelpText {
            get {
                return ResourceManager.GetString("Duplicates__HelpText", resourceCulture);
            }
        }
        
        internal static string Duplicates__Label {
            get {
                return ResourceManager.GetString("Duplicates__Label", resourceCulture);
            }
        }
        
        internal static string Duplicates_ExplorerEnabled__HelpText {
            get {
                return ResourceManager.GetString("Duplicates_ExplorerEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Duplicates_ExplorerEnabled__Label {
            get {
                return ResourceManager.GetString("Duplicates_ExplorerEnabled__Label", resourceCulture);
            }
        }
        
        internal static string Duplicates_NewDialogEnabled__HelpText {
            get {
                return ResourceManager.GetString("Duplicates_NewDialogEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Duplicates_NewDialogEnabled__Label {
            get {
                return ResourceManager.GetString("Duplicates_NewDialogEnabled__Label", resourceCulture);
            }
        }
        
        internal static string Error_LoginAccountMissing {
            get {
                return ResourceManager.GetString("Error_LoginAccountMissing", resourceCulture);
            }
        }
        
        internal static string EventLog__HelpText {
            get {
                return ResourceManager.GetString("EventLog__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog__Label {
            get {
                return ResourceManager.GetString("EventLog__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_MaxNumberOfEventsInEventLog__HelpText {
            get {
                return ResourceManager.GetString("EventLog_MaxNumberOfEventsInEventLog__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_MaxNumberOfEventsInEventLog__Label {
            get {
                return ResourceManager.GetString("EventLog_MaxNumberOfEventsInEventLog__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogEnabled__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogEnabled__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogEnabled__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogEventSettings__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogEventSettings__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogEventSettings__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogEventSettings__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListing__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListing__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListing__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListing__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListing_LogListedObjects__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListing_LogListedObjects__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListing_LogListedObjects__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListing_LogListedObjects__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListingFromServer__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListingFromServer__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListingFromServer__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListingFromServer__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListingFromServer_LogListedObjects__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListingFromServer_LogListedObjects__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_GetListingFromServer_LogListedObjects__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_GetListingFromServer_LogListedObjects__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_MetadataCardOpened__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_MetadataCardOpened__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_MetadataCardOpened__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_MetadataCardOpened__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_MetadataCardOpened_LogPropertyDefIDs__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_MetadataCardOpened_LogPropertyDefIDs__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettings_MetadataCardOpened_LogPropertyDefIDs__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettings_MetadataCardOpened_LogPropertyDefIDs__Label", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettingsNoLicense__HelpText {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettingsNoLicense__HelpText", resourceCulture);
            }
        }
        
        internal static string EventLog_UserActionLogSettingsNoLicense__Label {
            get {
                return ResourceManager.GetString("EventLog_UserActionLogSettingsNoLicense__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections__Label {
            get {
                return ResourceManager.GetString("ExternalConnections__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbCreateBatchSize__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbCreateBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbCreateBatchSize__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbCreateBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbMaximumDeletions__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbMaximumDeletions__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbMaximumDeletions__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbMaximumDeletions__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbUpdateBatchSize__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbUpdateBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_BatchSizes_ExtDbUpdateBatchSize__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_BatchSizes_ExtDbUpdateBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ExtDbForcedRefreshType__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ExtDbForcedRefreshType__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ExtDbForcedRefreshType__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ExtDbForcedRefreshType__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ForcedRefreshMode_DoNotForce__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ForcedRefreshMode_DoNotForce__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ForcedRefreshMode_Full__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ForcedRefreshMode_Full__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ForcedRefreshMode_None__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ForcedRefreshMode_None__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ForcedRefreshMode_Quick__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ForcedRefreshMode_Quick__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_ExtDbReadLocalPropertyValuesWithSeparateQuery__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_ExtDbReadLocalPropertyValuesWithSeparateQuery__HelpText" +
                        "", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_ExtDbReadLocalPropertyValuesWithSeparateQuery__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_ExtDbReadLocalPropertyValuesWithSeparateQuery__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_NumOfFailedObjectsAllowed__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_NumOfFailedObjectsAllowed__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_NumOfFailedObjectsAllowed__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_NumOfFailedObjectsAllowed__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_ObjType__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_ObjType__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_ObjType__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_ObjType__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringEnabled__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringEnabled__" +
                        "HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringEnabled__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringEnabled__" +
                        "Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSafetyMarginInSeconds__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSafetyMar" +
                        "ginInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSafetyMarginInSeconds__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSafetyMar" +
                        "ginInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSelectStatement__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSelectSta" +
                        "tement__HelpText", resourceCulture);
            }
        }
    }
}
