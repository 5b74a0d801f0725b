namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {

        internal static string Indexing_PropertyDefsAsFileFields__HelpText {
            get {
                return ResourceManager.GetString("Indexing_PropertyDefsAsFileFields__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_PropertyDefsAsFileFields__Label {
            get {
                return ResourceManager.GetString("Indexing_PropertyDefsAsFileFields__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearch__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearch__Label", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchBoostGenericX100__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchBoostGenericX100__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchBoostGenericX100__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchBoostGenericX100__Label", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchBoostWithinFieldScopeX100__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchBoostWithinFieldScopeX100__HelpText", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchBoostWithinFieldScopeX100__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchBoostWithinFieldScopeX100__Label", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchFieldName__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchFieldName__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchFieldName__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchFieldName__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchFieldScope__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchFieldScope__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchFieldScope__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchFieldScope__Label", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchGeneric__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchGeneric__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchGeneric__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchGeneric__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ProximitySearchMaxTerms__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchMaxTerms__HelpText", resourceCulture);
            }
        }

        internal static string Indexing_ProximitySearchMaxTerms__Label {
            get {
                return ResourceManager.GetString("Indexing_ProximitySearchMaxTerms__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_QueryTimeoutMs__HelpText {
            get {
                return ResourceManager.GetString("Indexing_QueryTimeoutMs__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_QueryTimeoutMs__Label {
            get {
                return ResourceManager.GetString("Indexing_QueryTimeoutMs__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_RecordSegmentSize__HelpText {
            get {
                return ResourceManager.GetString("Indexing_RecordSegmentSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_RecordSegmentSize__Label {
            get {
                return ResourceManager.GetString("Indexing_RecordSegmentSize__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SamplingFieldLengthKb__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SamplingFieldLengthKb__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SamplingFieldLengthKb__Label {
            get {
                return ResourceManager.GetString("Indexing_SamplingFieldLengthKb__Label", resourceCulture);
            }
        }

        internal static string Indexing_SearchClusterHost__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SearchClusterHost__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusterHost__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchClusterHost__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusterPort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SearchClusterPort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusterPort__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchClusterPort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusters__ChildLabel {
            get {
                return ResourceManager.GetString("Indexing_SearchClusters__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusters__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SearchClusters__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchClusters__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchClusters__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchEngine_AzureSearch__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchEngine_AzureSearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchEngine_DtSearch__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchEngine_DtSearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchEngine_Idol__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchEngine_Idol__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SearchEngine_SmartSearch__Label {
            get {
                return ResourceManager.GetString("Indexing_SearchEngine_SmartSearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_Searches__HelpText {
            get {
                return ResourceManager.GetString("Indexing_Searches__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_Searches__Label {
            get {
                return ResourceManager.GetString("Indexing_Searches__Label", resourceCulture);
            }
        }

        internal static string Indexing_SecurityType__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SecurityType__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SecurityType__Label {
            get {
                return ResourceManager.GetString("Indexing_SecurityType__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SeparateMetadataNode__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SeparateMetadataNode__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SeparateMetadataNode__Label {
            get {
                return ResourceManager.GetString("Indexing_SeparateMetadataNode__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceDomain__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ServiceDomain__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceDomain__Label {
            get {
                return ResourceManager.GetString("Indexing_ServiceDomain__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceName__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ServiceName__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceName__Label {
            get {
                return ResourceManager.GetString("Indexing_ServiceName__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceType__HelpText {
            get {
                return ResourceManager.GetString("Indexing_ServiceType__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_ServiceType__Label {
            get {
                return ResourceManager.GetString("Indexing_ServiceType__Label", resourceCulture);
            }
        }

        internal static string Indexing_SinglePipeline__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SinglePipeline__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SinglePipeline__Label {
            get {
                return ResourceManager.GetString("Indexing_SinglePipeline__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SmartSearchOptions__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SmartSearchOptions__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SmartSearchOptions__Label {
            get {
                return ResourceManager.GetString("Indexing_SmartSearchOptions__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SplitMFDs__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SplitMFDs__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_SplitMFDs__Label {
            get {
                return ResourceManager.GetString("Indexing_SplitMFDs__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_SurplusForMaxResults__HelpText {
            get {
                return ResourceManager.GetString("Indexing_SurplusForMaxResults__HelpText", resourceCulture);
            }
        }

        internal static string Indexing_SurplusForMaxResults__Label {
            get {
                return ResourceManager.GetString("Indexing_SurplusForMaxResults__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCFS__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseCFS__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCFS__Label {
            get {
                return ResourceManager.GetString("Indexing_UseCFS__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCfsIntermediateIndex__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseCfsIntermediateIndex__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCfsIntermediateIndex__Label {
            get {
                return ResourceManager.GetString("Indexing_UseCfsIntermediateIndex__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCombinedRelevanceSort__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseCombinedRelevanceSort__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseCombinedRelevanceSort__Label {
            get {
                return ResourceManager.GetString("Indexing_UseCombinedRelevanceSort__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseFlattenedAclsInSearch__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseFlattenedAclsInSearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseFlattenedAclsInSearch__Label {
            get {
                return ResourceManager.GetString("Indexing_UseFlattenedAclsInSearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseIndexedObjectData__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseIndexedObjectData__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseIndexedObjectData__Label {
            get {
                return ResourceManager.GetString("Indexing_UseIndexedObjectData__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseLanguageAnalysis__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseLanguageAnalysis__HelpText", resourceCulture);
            }
        }

        internal static string Indexing_UseLanguageAnalysis__Label {
            get {
                return ResourceManager.GetString("Indexing_UseLanguageAnalysis__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UserGroupsToKeep__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UserGroupsToKeep__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UserGroupsToKeep__Label {
            get {
                return ResourceManager.GetString("Indexing_UserGroupsToKeep__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseSynonymSearch__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseSynonymSearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Indexing_UseSynonymSearch__Label {
            get {
                return ResourceManager.GetString("Indexing_UseSynonymSearch__Label", resourceCulture);
            }
        }
        
        internal static string Indexing_UseTotalResults__HelpText {
            get {
                return ResourceManager.GetString("Indexing_UseTotalResults__HelpText", resourceCulture);
            }
        }

        internal static string Indexing_UseTotalResults__Label {
            get {
                return ResourceManager.GetString("Indexing_UseTotalResults__Label", resourceCulture);
            }
        }
        
        internal static string MetadataStructureCache__HelpText {
            get {
                return ResourceManager.GetString("MetadataStructureCache__HelpText", resourceCulture);
            }
        }

        internal static string MetadataStructureCache__Label {
            get {
                return ResourceManager.GetString("MetadataStructureCache__Label", resourceCulture);
            }
        }
        
        internal static string MetadataStructureCache_CacheTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("MetadataStructureCache_CacheTimeoutInSeconds__HelpText", resourceCulture);
            }
        }

        internal static string MetadataStructureCache_CacheTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("MetadataStructureCache_CacheTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string MetadataStructureCache_LogFolder__HelpText {
            get {
                return ResourceManager.GetString("MetadataStructureCache_LogFolder__HelpText", resourceCulture);
            }
        }
        
        internal static string MetadataStructureCache_LogFolder__Label {
            get {
                return ResourceManager.GetString("MetadataStructureCache_LogFolder__Label", resourceCulture);
            }
        }
        
        internal static string CyviRelAddinSettings__Label {
            get {
                return ResourceManager.GetString("CyviRelAddinSettings__Label", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments__HelpText {
            get {
                return ResourceManager.GetString("MultiFileDocuments__HelpText", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments__Label {
            get {
                return ResourceManager.GetString("MultiFileDocuments__Label", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles__ChildLabel {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles__ChildLabel", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles__HelpText {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles__HelpText", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles__Label {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles__Label", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Class__HelpText {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Class__HelpText", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Class__Label {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Class__Label", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Filters__ChildLabel {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Filters__ChildLabel", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Filters__HelpText {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Filters__HelpText", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Filters__Label {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Filters__Label", resourceCulture);
            }
        }

        internal static string MultiFileDocuments_PrimaryFiles_Filters_Filter__HelpText {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Filters_Filter__HelpText", resourceCulture);
            }
        }
        
        internal static string MultiFileDocuments_PrimaryFiles_Filters_Filter__Label {
            get {
                return ResourceManager.GetString("MultiFileDocuments_PrimaryFiles_Filters_Filter__Label", resourceCulture);
            }
        }
        
        internal static string Notifications__HelpText {
            get {
                return ResourceManager.GetString("Notifications__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications__Label {
            get {
                return ResourceManager.GetString("Notifications__Label", resourceCulture);
            }
        }

        internal static string Notifications_AllowCustomNotifications__HelpText {
            get {
                return ResourceManager.GetString("Notifications_AllowCustomNotifications__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_AllowCustomNotifications__Label {
            get {
                return ResourceManager.GetString("Notifications_AllowCustomNotifications__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_BuiltInRules__HelpText {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_BuiltInRules__Label {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_BuiltInRules_BuiltInApprovedByRuleEnabled__HelpText {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInApprovedByRuleEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_BuiltInRules_BuiltInApprovedByRuleEnabled__Label {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInApprovedByRuleEnabled__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_BuiltInRules_BuiltInAssignedToRuleEnabled__HelpText {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInAssignedToRuleEnabled__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_BuiltInRules_BuiltInAssignedToRuleEnabled__Label {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInAssignedToRuleEnabled__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_BuiltInRules_BuiltInCompletedByRuleEnabled__HelpText {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInCompletedByRuleEnabled__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_BuiltInRules_BuiltInCompletedByRuleEnabled__Label {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInCompletedByRuleEnabled__Label", resourceCulture);
            }
        }

        internal static string Notifications_BuiltInRules_BuiltInRejectedByRuleEnabled__HelpText {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInRejectedByRuleEnabled__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_BuiltInRules_BuiltInRejectedByRuleEnabled__Label {
            get {
                return ResourceManager.GetString("Notifications_BuiltInRules_BuiltInRejectedByRuleEnabled__Label", resourceCulture);
            }
        }

        internal static string Notifications_EmailRule__ChildLabel {
            get {
                return ResourceManager.GetString("Notifications_EmailRule__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule__HelpText {
            get {
                return ResourceManager.GetString("Notifications_EmailRule__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule__Label {
            get {
                return ResourceManager.GetString("Notifications_EmailRule__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule_Number__HelpText {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Number__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule_Number__Label {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Number__Label", resourceCulture);
            }
        }

        internal static string Notifications_EmailRule_Sections__ChildLabel {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule_Sections__HelpText {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_EmailRule_Sections__Label {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections__Label", resourceCulture);
            }
        }

        internal static string Notifications_EmailRule_Sections_Entry__HelpText {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections_Entry__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule_Sections_Entry__Label {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections_Entry__Label", resourceCulture);
            }
        }

        internal static string Notifications_EmailRule_Sections_Section__HelpText {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections_Section__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_EmailRule_Sections_Section__Label {
            get {
                return ResourceManager.GetString("Notifications_EmailRule_Sections_Section__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_MaxMatchesFilterEventsToCreate__HelpText {
            get {
                return ResourceManager.GetString("Notifications_MaxMatchesFilterEventsToCreate__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_MaxMatchesFilterEventsToCreate__Label {
            get {
                return ResourceManager.GetString("Notifications_MaxMatchesFilterEventsToCreate__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_MaxResultsForMatchesFilterEvents__HelpText {
            get {
                return ResourceManager.GetString("Notifications_MaxResultsForMatchesFilterEvents__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_MaxResultsForMatchesFilterEvents__Label {
            get {
                return ResourceManager.GetString("Notifications_MaxResultsForMatchesFilterEvents__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_NewAssignmentSenderFromSettings__HelpText {
            get {
                return ResourceManager.GetString("Notifications_NewAssignmentSenderFromSettings__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_NewAssignmentSenderFromSettings__Label {
            get {
                return ResourceManager.GetString("Notifications_NewAssignmentSenderFromSettings__Label", resourceCulture);
            }
        }

        internal static string Notifications_NotificationTemplates__HelpText {
            get {
                return ResourceManager.GetString("Notifications_NotificationTemplates__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_NotificationTemplates__Label {
            get {
                return ResourceManager.GetString("Notifications_NotificationTemplates__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications__Label {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications__Label", resourceCulture);
            }
        }

        internal static string Notifications_PushNotifications_AzureNotificationHubConnectionString__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_AzureNotificationHubConnectionString__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications_AzureNotificationHubConnectionString__Label {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_AzureNotificationHubConnectionString__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications_AzureNotificationHubName__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_AzureNotificationHubName__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications_AzureNotificationHubName__Label {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_AzureNotificationHubName__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications_PushNotificationsEnabled__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_PushNotificationsEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushNotifications_PushNotificationsEnabled__Label {
            get {
                return ResourceManager.GetString("Notifications_PushNotifications_PushNotificationsEnabled__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule__ChildLabel {
            get {
                return ResourceManager.GetString("Notifications_PushRule__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushRule__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule__Label {
            get {
                return ResourceManager.GetString("Notifications_PushRule__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Number__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Number__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Number__Label {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Number__Label", resourceCulture);
            }
        }

        internal static string Notifications_PushRule_Sections__ChildLabel {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Sections__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Sections__Label {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections__Label", resourceCulture);
            }
        }

        internal static string Notifications_PushRule_Sections_Entry__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections_Entry__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Sections_Entry__Label {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections_Entry__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Sections_Section__HelpText {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections_Section__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_PushRule_Sections_Section__Label {
            get {
                return ResourceManager.GetString("Notifications_PushRule_Sections_Section__Label", resourceCulture);
            }
        }
        
        internal static string Notifications_Rules_Default__HelpText {
            get {
                return ResourceManager.GetString("Notifications_Rules_Default__HelpText", resourceCulture);
            }
        }

        internal static string Notifications_UseReplyToWithNewAssignments__HelpText {
            get {
                return ResourceManager.GetString("Notifications_UseReplyToWithNewAssignments__HelpText", resourceCulture);
            }
        }
        
        internal static string Notifications_UseReplyToWithNewAssignments__Label {
            get {
                return ResourceManager.GetString("Notifications_UseReplyToWithNewAssignments__Label", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure__HelpText {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure__Label {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure__Label", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_PropertyDefs__ChildLabel {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_PropertyDefs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_PropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_PropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_PropertyDefs__Label {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_PropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_ValueLists__ChildLabel {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_ValueLists__ChildLabel", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_ValueLists__HelpText {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_ValueLists__HelpText", resourceCulture);
            }
        }
        
        internal static string OptionalMetadataStructure_ValueLists__Label {
            get {
                return ResourceManager.GetString("OptionalMetadataStructure_ValueLists__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion__Label {
            get {
                return ResourceManager.GetString("PdfConversion__Label", resourceCulture);
            }
        }

        internal static string PdfConversion_ConverterUnloadLimitInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_ConverterUnloadLimitInBytes__HelpText", resourceCulture);
            }
        }

        internal static string PdfConversion_ConverterUnloadLimitInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_ConverterUnloadLimitInBytes__Label", resourceCulture);
            }
        }

        internal static string PdfConversion_Email__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Email__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Email__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Email__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Email_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Email_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Email_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Email_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Excel__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Excel__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Excel__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Excel__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Excel_CalculationStackSize__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Excel_CalculationStackSize__HelpText", resourceCulture);
            }
        }
    }
}
