namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        internal static string Indexing_DistributedAciPortForDah__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPortForDah__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedAciPortForDah__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPortForDah__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedAciPortForDih__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPortForDih__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedAciPortForDih__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedAciPortForDih__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedIndexingPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedIndexingPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedIndexingPort__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedIndexingPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedIndexPropagationThreshold__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedIndexPropagationThreshold__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedIndexPropagationThreshold__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedIndexPropagationThreshold__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromChangeToMainBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromChangeToMainBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromChangeToMainBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromChangeToMainBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromChangeToMainBlockingTransfer__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromChangeToMainBlockingTransfer__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromChangeToMainBlockingTransfer__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromChangeToMainBlockingTransfer__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromMainToChangeBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromMainToChangeBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromMainToChangeBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromMainToChangeBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromMainToChangeBlockingTransfer__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromMainToChangeBlockingTransfer__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferFromMainToChangeBlockingTransfer__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferFromMainToChangeBlockingTransfer__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferIntermediateSync__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferIntermediateSync__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DistributedTransferIntermediateSync__Label {
            get {
                return ResourceManager.GetString("Indexing_DistributedTransferIntermediateSync__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_DoNotSend__HelpText {
            get {
                return ResourceManager.GetString("Indexing_DoNotSend__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_DoNotSend__Label {
            get {
                return ResourceManager.GetString("Indexing_DoNotSend__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableCombinedOutput__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableCombinedOutput__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableCombinedOutput__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableCombinedOutput__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Enabled__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Enabled__Label {
            get {
                return ResourceManager.GetString("Indexing_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnabledForIndexing__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnabledForIndexing__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnabledForIndexing__Label {
            get {
                return ResourceManager.GetString("Indexing_EnabledForIndexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnabledForSearching__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnabledForSearching__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnabledForSearching__Label {
            get {
                return ResourceManager.GetString("Indexing_EnabledForSearching__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableDRECompactAfterPropagatingDailyToMain__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableDRECompactAfterPropagatingDailyToMain__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableDRECompactAfterPropagatingDailyToMain__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableDRECompactAfterPropagatingDailyToMain__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableDreCompactDuringOptimizeVault__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableDreCompactDuringOptimizeVault__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableDreCompactDuringOptimizeVault__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableDreCompactDuringOptimizeVault__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableFiledataIndexing__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableFiledataIndexing__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableFiledataIndexing__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableFiledataIndexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableFullObjectCombinedOutput__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableFullObjectCombinedOutput__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableFullObjectCombinedOutput__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableFullObjectCombinedOutput__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableMetadataIndexing__HelpText {
            get {
                return ResourceManager.GetString("Indexing_EnableMetadataIndexing__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_EnableMetadataIndexing__Label {
            get {
                return ResourceManager.GetString("Indexing_EnableMetadataIndexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_EndpointOptions__Label {
            get {
                return ResourceManager.GetString("Indexing_EndpointOptions__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ExternalRepository__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ExternalRepository__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ExternalRepository__Label {
            get {
                return ResourceManager.GetString("Indexing_ExternalRepository__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingBatchSizeKb__HelpText {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingBatchSizeKb__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingBatchSizeKb__Label {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingBatchSizeKb__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingCfsOutputMonitoringDelayCount__HelpText {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingCfsOutputMonitoringDelayCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_FiledataIndexingCfsOutputMonitoringDelayCount__Label {
            get {
                return ResourceManager.GetString("Indexing_FiledataIndexingCfsOutputMonitoringDelayCount__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_FlattenAcls__HelpText {
            get {
                return ResourceManager.GetString("Indexing_FlattenAcls__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_FlattenAcls__Label {
            get {
                return ResourceManager.GetString("Indexing_FlattenAcls__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceMainIndexAsTarget__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ForceMainIndexAsTarget__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceMainIndexAsTarget__Label {
            get {
                return ResourceManager.GetString("Indexing_ForceMainIndexAsTarget__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceOnlySpecificObjectTypesSearchedSeparately__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ForceOnlySpecificObjectTypesSearchedSeparately__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceOnlySpecificObjectTypesSearchedSeparately__Label {
            get {
                return ResourceManager.GetString("Indexing_ForceOnlySpecificObjectTypesSearchedSeparately__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceSingleModeAfterRebuild__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ForceSingleModeAfterRebuild__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ForceSingleModeAfterRebuild__Label {
            get {
                return ResourceManager.GetString("Indexing_ForceSingleModeAfterRebuild__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_HyphenSeparators__HelpText {
            get {
                return ResourceManager.GetString("Indexing_HyphenSeparators__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_HyphenSeparators__Label {
            get {
                return ResourceManager.GetString("Indexing_HyphenSeparators__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolOptions__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IdolOptions__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolOptions__Label {
            get {
                return ResourceManager.GetString("Indexing_IdolOptions__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerAciPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IdolServerAciPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerAciPort__Label {
            get {
                return ResourceManager.GetString("Indexing_IdolServerAciPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerHost__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IdolServerHost__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerHost__Label {
            get {
                return ResourceManager.GetString("Indexing_IdolServerHost__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerIndexingPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IdolServerIndexingPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolServerIndexingPort__Label {
            get {
                return ResourceManager.GetString("Indexing_IdolServerIndexingPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolVersion__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IdolVersion__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IdolVersion__Label {
            get {
                return ResourceManager.GetString("Indexing_IdolVersion__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IgnoreDeny__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IgnoreDeny__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IgnoreDeny__Label {
            get {
                return ResourceManager.GetString("Indexing_IgnoreDeny__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ImportOriginalEncodingForAnsi__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ImportOriginalEncodingForAnsi__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ImportOriginalEncodingForAnsi__Label {
            get {
                return ResourceManager.GetString("Indexing_ImportOriginalEncodingForAnsi__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexedData__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IndexedData__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexedData__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexedData__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexedDataType_Combined__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexedDataType_Combined__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexedDataType_FileData__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexedDataType_FileData__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexedDataType_Metadata__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexedDataType_Metadata__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexingDelayInSecondsForLaunchedIndexing__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IndexingDelayInSecondsForLaunchedIndexing__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexingDelayInSecondsForLaunchedIndexing__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexingDelayInSecondsForLaunchedIndexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexingDelayLimitInSecondsForLaunchedIndexing__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IndexingDelayLimitInSecondsForLaunchedIndexing__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexingDelayLimitInSecondsForLaunchedIndexing__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexingDelayLimitInSecondsForLaunchedIndexing__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexJobBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IndexJobBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexJobBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexJobBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexObjectData__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IndexObjectData__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IndexObjectData__Label {
            get {
                return ResourceManager.GetString("Indexing_IndexObjectData__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_IngestionQueueName__HelpText {
            get {
                return ResourceManager.GetString("Indexing_IngestionQueueName__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_IngestionQueueName__Label {
            get {
                return ResourceManager.GetString("Indexing_IngestionQueueName__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_LegacyAnalysisModeForPhrases__HelpText {
            get {
                return ResourceManager.GetString("Indexing_LegacyAnalysisModeForPhrases__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_LegacyAnalysisModeForPhrases__Label {
            get {
                return ResourceManager.GetString("Indexing_LegacyAnalysisModeForPhrases__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_LimitsForIndexedData__HelpText {
            get {
                return ResourceManager.GetString("Indexing_LimitsForIndexedData__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_LimitsForIndexedData__Label {
            get {
                return ResourceManager.GetString("Indexing_LimitsForIndexedData__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_LogPath__HelpText {
            get {
                return ResourceManager.GetString("Indexing_LogPath__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_LogPath__Label {
            get {
                return ResourceManager.GetString("Indexing_LogPath__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_LookOtherObjectTypesAfterPrimaryObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("Indexing_LookOtherObjectTypesAfterPrimaryObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_LookOtherObjectTypesAfterPrimaryObjectTypes__Label {
            get {
                return ResourceManager.GetString("Indexing_LookOtherObjectTypesAfterPrimaryObjectTypes__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ManagedIndex__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ManagedIndex__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ManagedIndex__Label {
            get {
                return ResourceManager.GetString("Indexing_ManagedIndex__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxFieldLengthKb__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxFieldLengthKb__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxFieldLengthKb__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxFieldLengthKb__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxFileCount__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxFileCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxFileCount__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxFileCount__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxNumOfAclComponents__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxNumOfAclComponents__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxNumOfAclComponents__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxNumOfAclComponents__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxPropertyValueLengthInCharacters__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxPropertyValueLengthInCharacters__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxPropertyValueLengthInCharacters__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxPropertyValueLengthInCharacters__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxRecordLength__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxRecordLength__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxRecordLength__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxRecordLength__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxResultsWithMixedPureDbConditions__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxResultsWithMixedPureDbConditions__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxResultsWithMixedPureDbConditions__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxResultsWithMixedPureDbConditions__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxSubFileCount__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxSubFileCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxSubFileCount__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxSubFileCount__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxThreadCountQueryAllObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxThreadCountQueryAllObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxThreadCountQueryAllObjectTypes__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxThreadCountQueryAllObjectTypes__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxTotalFileDataLengthKb__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxTotalFileDataLengthKb__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxTotalFileDataLengthKb__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxTotalFileDataLengthKb__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxTotalSubFileLengthKb__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxTotalSubFileLengthKb__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxTotalSubFileLengthKb__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxTotalSubFileLengthKb__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxValuesPerFacet__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MaxValuesPerFacet__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MaxValuesPerFacet__Label {
            get {
                return ResourceManager.GetString("Indexing_MaxValuesPerFacet__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MetadataIndexingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MetadataIndexingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MetadataIndexingBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_MetadataIndexingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MinTermLength__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MinTermLength__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MinTermLength__Label {
            get {
                return ResourceManager.GetString("Indexing_MinTermLength__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_MultiplierForMaxResults__HelpText {
            get {
                return ResourceManager.GetString("Indexing_MultiplierForMaxResults__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_MultiplierForMaxResults__Label {
            get {
                return ResourceManager.GetString("Indexing_MultiplierForMaxResults__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Name__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Name__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Name__Label {
            get {
                return ResourceManager.GetString("Indexing_Name__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_NumericLimits__HelpText {
            get {
                return ResourceManager.GetString("Indexing_NumericLimits__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_NumericLimits__Label {
            get {
                return ResourceManager.GetString("Indexing_NumericLimits__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ObjectDeletionBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ObjectDeletionBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ObjectDeletionBatchSize__Label {
            get {
                return ResourceManager.GetString("Indexing_ObjectDeletionBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ObjectTypesSearchedSeparately__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ObjectTypesSearchedSeparately__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ObjectTypesSearchedSeparately__Label {
            get {
                return ResourceManager.GetString("Indexing_ObjectTypesSearchedSeparately__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_OemKeyEncrypted__HelpText {
            get {
                return ResourceManager.GetString("Indexing_OemKeyEncrypted__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_OemKeyEncrypted__Label {
            get {
                return ResourceManager.GetString("Indexing_OemKeyEncrypted__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Options__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Options__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Options__Label {
            get {
                return ResourceManager.GetString("Indexing_Options__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PartitionCount__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PartitionCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PartitionCount__Label {
            get {
                return ResourceManager.GetString("Indexing_PartitionCount__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Path__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Path__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Path__Label {
            get {
                return ResourceManager.GetString("Indexing_Path__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PhrasifyTermsContainingHyphensAndWildcards__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PhrasifyTermsContainingHyphensAndWildcards__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PhrasifyTermsContainingHyphensAndWildcards__Label {
            get {
                return ResourceManager.GetString("Indexing_PhrasifyTermsContainingHyphensAndWildcards__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PlainTextExtraction__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PlainTextExtraction__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PlainTextExtraction__Label {
            get {
                return ResourceManager.GetString("Indexing_PlainTextExtraction__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PredefinedIndexName__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PredefinedIndexName__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PredefinedIndexName__Label {
            get {
                return ResourceManager.GetString("Indexing_PredefinedIndexName__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_AboveNormal__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_AboveNormal__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_BelowNormal__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_BelowNormal__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_High__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_High__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_Idle__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_Idle__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_Normal__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_Normal__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PriorityClass_RealTime__Label {
            get {
                return ResourceManager.GetString("Indexing_PriorityClass_RealTime__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearch__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearch__Label {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostFiledataX100__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostFiledataX100__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostFiledataX100__Label {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostFiledataX100__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostMetadataX100__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostMetadataX100__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostMetadataX100__Label {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostMetadataX100__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostTitleX100__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostTitleX100__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PrioritySearchBoostTitleX100__Label {
            get {
                return ResourceManager.GetString("Indexing_PrioritySearchBoostTitleX100__Label", resourceCulture);
            }
        }
    }
}
