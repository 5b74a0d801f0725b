namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        internal static string PdfConversion_Excel_CalculationStackSize__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Excel_CalculationStackSize__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Excel_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Excel_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Excel_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Excel_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Image__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Image__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Image__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Image__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Image_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Image_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Image_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Image_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf_KeepPdfaConversionLogFile__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf_KeepPdfaConversionLogFile__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf_KeepPdfaConversionLogFile__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf_KeepPdfaConversionLogFile__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Pdf_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Pdf_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_PowerPoint__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_PowerPoint__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_PowerPoint__Label {
            get {
                return ResourceManager.GetString("PdfConversion_PowerPoint__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_PowerPoint_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_PowerPoint_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_PowerPoint_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_PowerPoint_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Visio__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Visio__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_AlignPdfDocumentPageSize__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_AlignPdfDocumentPageSize__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_AlignPdfDocumentPageSize__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_AlignPdfDocumentPageSize__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_ForegroundPagesOnly__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_ForegroundPagesOnly__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_ForegroundPagesOnly__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_ForegroundPagesOnly__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Visio_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Visio_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_FontEmbeddingMode__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_FontEmbeddingMode__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_FontEmbeddingMode__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_FontEmbeddingMode__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_FormattingLocale__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_FormattingLocale__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_FormattingLocale__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_FormattingLocale__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateEnabled__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateEnabled__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateEnabled__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateEnabled__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_DictionaryPath__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_DictionaryPath__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_DictionaryPath__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_DictionaryPath__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_HyphenateOnlyAutoHyphenated__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_HyphenateOnlyAutoHyphenated__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_HyphenateOnlyAutoHyphenated__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_HyphenateOnlyAutoHyphenated__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_NoUglyHyphenation__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_NoUglyHyphenation__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_HyphenateOptions_NoUglyHyphenation__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_HyphenateOptions_NoUglyHyphenation__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_MaxSourceFileSizeInBytes__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_MaxSourceFileSizeInBytes__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_MaxSourceFileSizeInBytes__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_MaxSourceFileSizeInBytes__Label", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_PreconvertNumbers__HelpText {
            get {
                return ResourceManager.GetString("PdfConversion_Word_PreconvertNumbers__HelpText", resourceCulture);
            }
        }
        
        internal static string PdfConversion_Word_PreconvertNumbers__Label {
            get {
                return ResourceManager.GetString("PdfConversion_Word_PreconvertNumbers__Label", resourceCulture);
            }
        }
        
        internal static string Performance__HelpText {
            get {
                return ResourceManager.GetString("Performance__HelpText", resourceCulture);
            }
        }
        
        internal static string Performance__Label {
            get {
                return ResourceManager.GetString("Performance__Label", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests__HelpText {
            get {
                return ResourceManager.GetString("Performance_ServerTests__HelpText", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests__Label {
            get {
                return ResourceManager.GetString("Performance_ServerTests__Label", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_DatabaseInsertSpeed__HelpText {
            get {
                return ResourceManager.GetString("Performance_ServerTests_DatabaseInsertSpeed__HelpText", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_DatabaseInsertSpeed__Label {
            get {
                return ResourceManager.GetString("Performance_ServerTests_DatabaseInsertSpeed__Label", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_DatabaseInsertSpeed_ServerPerformanceMeasurementThreshold2InMillisec__HelpText {
            get {
                return ResourceManager.GetString("Performance_ServerTests_DatabaseInsertSpeed_ServerPerformanceMeasurementThreshold2InMillise" +
                        "c__HelpText", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_DatabaseInsertSpeed_ServerPerformanceMeasurementThreshold2InMillisec__Label {
            get {
                return ResourceManager.GetString("Performance_ServerTests_DatabaseInsertSpeed_ServerPerformanceMeasurementThreshold2InMillisec" +
                        "__Label", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_NetworkRoundTrip__HelpText {
            get {
                return ResourceManager.GetString("Performance_ServerTests_NetworkRoundTrip__HelpText", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_NetworkRoundTrip__Label {
            get {
                return ResourceManager.GetString("Performance_ServerTests_NetworkRoundTrip__Label", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_NetworkRoundTrip_ServerPerformanceMeasurementThreshold1InMicrosec__HelpText {
            get {
                return ResourceManager.GetString("Performance_ServerTests_NetworkRoundTrip_ServerPerformanceMeasurementThreshold1InMicrosec_" +
                        "_HelpText", resourceCulture);
            }
        }
        
        internal static string Performance_ServerTests_NetworkRoundTrip_ServerPerformanceMeasurementThreshold1InMicrosec__Label {
            get {
                return ResourceManager.GetString("Performance_ServerTests_NetworkRoundTrip_ServerPerformanceMeasurementThreshold1InMicrosec__" +
                        "Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_CacheSize__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_CacheSize__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_CacheSize__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_CacheSize__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_MaxItemsPerLevel__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_MaxItemsPerLevel__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_MaxItemsPerLevel__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_MaxItemsPerLevel__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_MaxSearchResults__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_MaxSearchResults__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_AdvancedSettings_MaxSearchResults__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_AdvancedSettings_MaxSearchResults__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies__ChildLabel {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies__ChildLabel", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies__ChildLabel__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies__ChildLabel__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_HierarchyName__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_HierarchyName__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_HierarchyName__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_HierarchyName__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_HierarchyProp__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_HierarchyProp__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_HierarchyProp__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_HierarchyProp__Label", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_LookupProp__HelpText {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_LookupProp__HelpText", resourceCulture);
            }
        }
        
        internal static string RealObjectTypeHierarchies_Hierarchies_LookupProp__Label {
            get {
                return ResourceManager.GetString("RealObjectTypeHierarchies_Hierarchies_LookupProp__Label", resourceCulture);
            }
        }
        
        internal static string Replication__HelpText {
            get {
                return ResourceManager.GetString("Replication__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication__Label {
            get {
                return ResourceManager.GetString("Replication__Label", resourceCulture);
            }
        }
        
        internal static string Replication_EnableUserAndUserGroupModificationDuringReplication__HelpText {
            get {
                return ResourceManager.GetString("Replication_EnableUserAndUserGroupModificationDuringReplication__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_EnableUserAndUserGroupModificationDuringReplication__Label {
            get {
                return ResourceManager.GetString("Replication_EnableUserAndUserGroupModificationDuringReplication__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAllowUpdatingVersionIdentities__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAllowUpdatingVersionIdentities__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAllowUpdatingVersionIdentities__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAllowUpdatingVersionIdentities__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAvoidDuplicateDocumentFilesInIdStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAvoidDuplicateDocumentFilesInIdStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAvoidDuplicateDocumentFilesInIdStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAvoidDuplicateDocumentFilesInIdStructure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAvoidReportingSkippedViews__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAvoidReportingSkippedViews__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveAvoidReportingSkippedViews__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveAvoidReportingSkippedViews__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveCleanupOnEmptyPackage__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveCleanupOnEmptyPackage__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveCleanupOnEmptyPackage__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveCleanupOnEmptyPackage__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveCleanupOnFailure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveCleanupOnFailure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveCleanupOnFailure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveCleanupOnFailure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeOTsFromStructure__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeOTsFromStructure__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeOTsFromStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeOTsFromStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeOTsFromStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeOTsFromStructure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludePDsFromStructure__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludePDsFromStructure__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludePDsFromStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludePDsFromStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludePDsFromStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludePDsFromStructure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeProperties__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeProperties__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeProperties__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeProperties__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExcludeProperties__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExcludeProperties__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExportWithConfigurationModeForStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExportWithConfigurationModeForStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveExportWithConfigurationModeForStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveExportWithConfigurationModeForStructure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveIncludeIdsInNamesInFileStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveIncludeIdsInNamesInFileStructure__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveIncludeIdsInNamesInFileStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveIncludeIdsInNamesInFileStructure__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveOldVersionsObjectType__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveOldVersionsObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveOldVersionsObjectType__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveOldVersionsObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveSkipFileContent__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveSkipFileContent__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ArchiveSkipFileContent__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ArchiveSkipFileContent__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ArchiveObjectsBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ArchiveObjectsBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ArchiveObjectsBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ArchiveObjectsBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ArchiveOldVersionsBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ArchiveOldVersionsBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ArchiveOldVersionsBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ArchiveOldVersionsBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_DestroyObjectsUponArchivingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_DestroyObjectsUponArchivingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_DestroyObjectsUponArchivingBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_DestroyObjectsUponArchivingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_DestroyOldVersionsUponArchivingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_DestroyOldVersionsUponArchivingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_DestroyOldVersionsUponArchivingBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_DestroyOldVersionsUponArchivingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_LogUponArchivingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_LogUponArchivingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_LogUponArchivingBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_LogUponArchivingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ResetMfaUponArchivingBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ResetMfaUponArchivingBatchSize__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_BatchSizes_ResetMfaUponArchivingBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_BatchSizes_ResetMfaUponArchivingBatchSize__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ExportFormattedXml__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_ExportFormattedXml__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_ExportFormattedXml__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_ExportFormattedXml__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion_ArchiveBypassMaximumFileSizeCheckInPdfaConversion__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion_ArchiveBypassMaximumFileSizeCheckInPdfaConversion__Help" +
                        "Text", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion_ArchiveBypassMaximumFileSizeCheckInPdfaConversion__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion_ArchiveBypassMaximumFileSizeCheckInPdfaConversion__Lab" +
                        "el", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion_ArchivePdfConversionTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion_ArchivePdfConversionTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Exporting_PdfConversion_ArchivePdfConversionTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Replication_Exporting_PdfConversion_ArchivePdfConversionTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Importing__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Importing__Label {
            get {
                return ResourceManager.GetString("Replication_Importing__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Importing_AllowSkippingOfObjectsDuringImport__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_AllowSkippingOfObjectsDuringImport__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Importing_AllowSkippingOfObjectsDuringImport__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_AllowSkippingOfObjectsDuringImport__Label", resourceCulture);
            }
        }
        
        internal static string Replication_Importing_ArchiveActuallyRestored__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveActuallyRestored__HelpText", resourceCulture);
            }
        }
        
        internal static string Replication_Importing_ArchiveActuallyRestored__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveActuallyRestored__Label", resourceCulture);
            }
        }
    }
}
