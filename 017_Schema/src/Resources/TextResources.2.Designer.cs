namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        internal static string ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSelectStatement__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_ObjectTypes_RefreshTimeFiltering_LastRefreshTimeFilteringSelectStatement" +
                        "__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh_ObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh_ObjectType__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh_ObjectType__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh_Sql__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh_Sql__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_QuickRefresh_Sql__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_QuickRefresh_Sql__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_EnableVerboseLoggingExternalObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_EnableVerboseLoggingExternalObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_EnableVerboseLoggingExternalObjectTypes__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_EnableVerboseLoggingExternalObjectTypes__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_ExternalObjectTypeRefreshLogDir__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_ExternalObjectTypeRefreshLogDir__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_ExternalObjectTypeRefreshLogDir__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_ExternalObjectTypeRefreshLogDir__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_LoggingEnabledForExternalObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_LoggingEnabledForExternalObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_RefreshLog_LoggingEnabledForExternalObjectTypes__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_RefreshLog_LoggingEnabledForExternalObjectTypes__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Enabled__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Enabled__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AdditionalAttributeWhiteList__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AttributeWhiteList__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AttributeWhiteList__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AttributeWhiteList__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AttributeWhiteList__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_AttributeWhiteList__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_AttributeWhiteList__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Name__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Name__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Name__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Name__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings_Name__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings_Name__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings_Name__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings_Name__Label", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings_Value__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings_Value__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings_Value__HelpText {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings_Value__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalConnections_Whitelisting_Providers_Settings_Value__Label {
            get {
                return ResourceManager.GetString("ExternalConnections_Whitelisting_Providers_Settings_Value__Label", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories__HelpText {
            get {
                return ResourceManager.GetString("ExternalRepositories__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories__Label {
            get {
                return ResourceManager.GetString("ExternalRepositories__Label", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_CreateGroupsBasedOnExternalSubjects__HelpText {
            get {
                return ResourceManager.GetString("ExternalRepositories_CreateGroupsBasedOnExternalSubjects__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_CreateGroupsBasedOnExternalSubjects__Label {
            get {
                return ResourceManager.GetString("ExternalRepositories_CreateGroupsBasedOnExternalSubjects__Label", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_FixedMaxResultsCountForExternalFolders__HelpText {
            get {
                return ResourceManager.GetString("ExternalRepositories_FixedMaxResultsCountForExternalFolders__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_FixedMaxResultsCountForExternalFolders__Label {
            get {
                return ResourceManager.GetString("ExternalRepositories_FixedMaxResultsCountForExternalFolders__Label", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_MaxNumberOfConnections__HelpText {
            get {
                return ResourceManager.GetString("ExternalRepositories_MaxNumberOfConnections__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalRepositories_MaxNumberOfConnections__Label {
            get {
                return ResourceManager.GetString("ExternalRepositories_MaxNumberOfConnections__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources__Label {
            get {
                return ResourceManager.GetString("ExternalSources__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_DuplicationDetection__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalSources_DuplicationDetection__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalSources_DuplicationDetection__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_DuplicationDetection__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_DuplicationDetection__Label {
            get {
                return ResourceManager.GetString("ExternalSources_DuplicationDetection__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DateLocaleId__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DateLocaleId__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DateLocaleId__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DateLocaleId__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DeleteFileWithoutSuffix__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DeleteFileWithoutSuffix__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DeleteFileWithoutSuffix__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DeleteFileWithoutSuffix__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetection__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetection__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetection__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetection__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetectionEnable__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetectionEnable__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetectionEnable__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetectionEnable__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetectionFileSourceSet__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetectionFileSourceSet__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_DuplicationDetectionFileSourceSet__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_DuplicationDetectionFileSourceSet__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_IncludeBodyStructure__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_IncludeBodyStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_IncludeBodyStructure__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_IncludeBodyStructure__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxDocCreationsInBatch__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxDocCreationsInBatch__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxDocCreationsInBatch__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxDocCreationsInBatch__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxMailImportRecoveryCount__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxMailImportRecoveryCount__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxMailImportRecoveryCount__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxMailImportRecoveryCount__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxOcrOperationsInBatch__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxOcrOperationsInBatch__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_MaxOcrOperationsInBatch__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_MaxOcrOperationsInBatch__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_PreserveFailedEmailTempFiles__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_PreserveFailedEmailTempFiles__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_PreserveFailedEmailTempFiles__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_PreserveFailedEmailTempFiles__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_PreserveProcessedEmailTempFiles__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_PreserveProcessedEmailTempFiles__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_PreserveProcessedEmailTempFiles__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_PreserveProcessedEmailTempFiles__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_UseXmlFileWithoutSuffix__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_UseXmlFileWithoutSuffix__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_UseXmlFileWithoutSuffix__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_UseXmlFileWithoutSuffix__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_UseXmlFileWithSuffix__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_UseXmlFileWithSuffix__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_FileMonitor_UseXmlFileWithSuffix__Label {
            get {
                return ResourceManager.GetString("ExternalSources_FileMonitor_UseXmlFileWithSuffix__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources__ChildLabel {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources__ChildLabel", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources__Label {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources_Name__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources_Name__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources_Name__Label {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources_Name__Label", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources_StoreEmailInRawEmlFormat__HelpText {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources_StoreEmailInRawEmlFormat__HelpText", resourceCulture);
            }
        }
        
        internal static string ExternalSources_MailSources_StoreEmailInRawEmlFormat__Label {
            get {
                return ResourceManager.GetString("ExternalSources_MailSources_StoreEmailInRawEmlFormat__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations__HelpText {
            get {
                return ResourceManager.GetString("FileOperations__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations__Label {
            get {
                return ResourceManager.GetString("FileOperations__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying__HelpText {
            get {
                return ResourceManager.GetString("FileOperations_Copying__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying__Label {
            get {
                return ResourceManager.GetString("FileOperations_Copying__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying_CopyFileDataBatchSize__HelpText {
            get {
                return ResourceManager.GetString("FileOperations_Copying_CopyFileDataBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying_CopyFileDataBatchSize__Label {
            get {
                return ResourceManager.GetString("FileOperations_Copying_CopyFileDataBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying_StreamAccessBlockSize__HelpText {
            get {
                return ResourceManager.GetString("FileOperations_Copying_StreamAccessBlockSize__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations_Copying_StreamAccessBlockSize__Label {
            get {
                return ResourceManager.GetString("FileOperations_Copying_StreamAccessBlockSize__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations_UpdateMetadataInFileOnCheckInBeforeEventHandlers__HelpText {
            get {
                return ResourceManager.GetString("FileOperations_UpdateMetadataInFileOnCheckInBeforeEventHandlers__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations_UpdateMetadataInFileOnCheckInBeforeEventHandlers__Label {
            get {
                return ResourceManager.GetString("FileOperations_UpdateMetadataInFileOnCheckInBeforeEventHandlers__Label", resourceCulture);
            }
        }
        
        internal static string FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__ChildLabel {
            get {
                return ResourceManager.GetString("FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__ChildLabel", resourceCulture);
            }
        }
        
        internal static string FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__HelpText {
            get {
                return ResourceManager.GetString("FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__HelpText", resourceCulture);
            }
        }
        
        internal static string FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__Label {
            get {
                return ResourceManager.GetString("FileOperations_UpdateMetadataInFileOnCheckInSupportedExtensions__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews__Label {
            get {
                return ResourceManager.GetString("FilePreviews__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles__Label {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_AllowViewerFiles__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_AllowViewerFiles__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_AllowViewerFiles__Label {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_AllowViewerFiles__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_ConvertedFileTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_ConvertedFileTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_ConvertedFileTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_ConvertedFileTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_StoreViewerFilesInBlobStorage__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_StoreViewerFilesInBlobStorage__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_StoreViewerFilesInBlobStorage__Label {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_StoreViewerFilesInBlobStorage__Label", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_ViewerFileTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_ViewerFileTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string FilePreviews_ViewerFiles_ViewerFileTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("FilePreviews_ViewerFiles_ViewerFileTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string GroundLink__HelpText {
            get {
                return ResourceManager.GetString("GroundLink__HelpText", resourceCulture);
            }
        }
        
        internal static string GroundLink__Label {
            get {
                return ResourceManager.GetString("GroundLink__Label", resourceCulture);
            }
        }
        
        internal static string GroundLink_CloudAgent__HelpText {
            get {
                return ResourceManager.GetString("GroundLink_CloudAgent__HelpText", resourceCulture);
            }
        }
        
        internal static string GroundLink_CloudAgent__Label {
            get {
                return ResourceManager.GetString("GroundLink_CloudAgent__Label", resourceCulture);
            }
        }
        
        internal static string Indexing__Label {
            get {
                return ResourceManager.GetString("Indexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_AccessControlLists__HelpText {
            get {
                return ResourceManager.GetString("Indexing_AccessControlLists__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_AccessControlLists__Label {
            get {
                return ResourceManager.GetString("Indexing_AccessControlLists__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_AdditionalOptions__HelpText {
            get {
                return ResourceManager.GetString("Indexing_AdditionalOptions__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_AdditionalOptions__Label {
            get {
                return ResourceManager.GetString("Indexing_AdditionalOptions__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_AdminKey__HelpText {
            get {
                return ResourceManager.GetString("Indexing_AdminKey__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_AdminKey__Label {
            get {
                return ResourceManager.GetString("Indexing_AdminKey__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Analyzer__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Analyzer__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Analyzer__Label {
            get {
                return ResourceManager.GetString("Indexing_Analyzer__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ApplicationId__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ApplicationId__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ApplicationId__Label {
            get {
                return ResourceManager.GetString("Indexing_ApplicationId__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_AugmentSeparators__HelpText {
            get {
                return ResourceManager.GetString("Indexing_AugmentSeparators__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_AugmentSeparators__Label {
            get {
                return ResourceManager.GetString("Indexing_AugmentSeparators__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CanUseLanguageAnalyzer__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CanUseLanguageAnalyzer__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CanUseLanguageAnalyzer__Label {
            get {
                return ResourceManager.GetString("Indexing_CanUseLanguageAnalyzer__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsBatchTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CfsBatchTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsBatchTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Indexing_CfsBatchTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsHost__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CfsHost__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsHost__Label {
            get {
                return ResourceManager.GetString("Indexing_CfsHost__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsIntermediateAciPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CfsIntermediateAciPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsIntermediateAciPort__Label {
            get {
                return ResourceManager.GetString("Indexing_CfsIntermediateAciPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsIntermediateIndexingPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CfsIntermediateIndexingPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsIntermediateIndexingPort__Label {
            get {
                return ResourceManager.GetString("Indexing_CfsIntermediateIndexingPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CfsPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CfsPort__Label {
            get {
                return ResourceManager.GetString("Indexing_CfsPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_CommitAllowedOnShutdown__HelpText {
            get {
                return ResourceManager.GetString("Indexing_CommitAllowedOnShutdown__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_CommitAllowedOnShutdown__Label {
            get {
                return ResourceManager.GetString("Indexing_CommitAllowedOnShutdown__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DataRetrievalChunkSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DataRetrievalChunkSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DataRetrievalChunkSize__Label {
            get {
                return ResourceManager.GetString("Indexing_DataRetrievalChunkSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DiminishSeparators__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DiminishSeparators__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DiminishSeparators__Label {
            get {
                return ResourceManager.GetString("Indexing_DiminishSeparators__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedAciPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedAciPort__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPort__Label", resourceCulture);
            }
        }
    }
}
