namespace CyviRel.VaultSettingsManager.Resources {
    using System;
    
    
    internal partial class TextResources {

        /// <summary>
        ///   Looks up a localized string similar to Max Concurrent Objects Flush Tasks.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MaxObjectsFlushTasks__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MaxObjectsFlushTasks__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the maximum length of a (non-GUID) value that is exported to a repository from the source system if export to repository is being used..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MaxStringLength__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MaxStringLength__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. Exported String Length.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MaxStringLength__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MaxStringLength__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If this value is set to zero or less, the thread exporting the records to a repository will not wait at all for queued exporting tasks to finish, but rather continue exporting and let the thread pool take care of the rest. If this value is greater than zero, the exporting thread will wait for a flushing task to finish at most the specified amount of time; a timeout will result in a reporting error..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MillisecondsToWaitForObjectsFlushTasks__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MillisecondsToWaitForObjectsFlushTasks__HelpText" +
                        "", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wait Time For Flush Completion [ms].
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MillisecondsToWaitForObjectsFlushTasks__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MillisecondsToWaitForObjectsFlushTasks__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lets you enable use of the classic 32-bit integer only fast load maps for any reporting tables. You should prefer the 64bit maps to include medium (&lt; 32 bit) integers..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_No64BitIntegers__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_No64BitIntegers__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Legacy Integer Mapping for Existing Objects.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_No64BitIntegers__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_No64BitIntegers__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How many object properties should be fetched per repository application insert batch..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsDataRetrievalBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsDataRetrievalBatchSize__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Properties Retrieval Batch Size.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsDataRetrievalBatchSize__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsDataRetrievalBatchSize__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How many objects should actually or virtually be fetched per server session..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsRetrievalBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsRetrievalBatchSize__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object (Batch) Retrieval Batch Size.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsRetrievalBatchSize__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsRetrievalBatchSize__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How many objects to push to a per-thread queue for processing.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsThresholdForFlushing__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsThresholdForFlushing__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queue Object Threshold Count Per Target Thread.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ObjectsThresholdForFlushing__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ObjectsThresholdForFlushing__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How many rows to insert per repository application insert batch. Does not affect the used fast load maps, and is thus mostly a performance and memory usage tuning setting..
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_RecordsPerIRowsetFastLoadInsertBatch__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_RecordsPerIRowsetFastLoadInsertBatch__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Records Per Batch in IRowsetFastLoad.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_RecordsPerIRowsetFastLoadInsertBatch__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_RecordsPerIRowsetFastLoadInsertBatch__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create default constraints for export repository tables.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_TryCreateConstraints__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_TryCreateConstraints__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Constraints for Export Tables.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_TryCreateConstraints__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_TryCreateConstraints__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the client scanning and OCR processing configuration.
        /// </summary>
        internal static string ScanningAndOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client Scanning and OCR.
        /// </summary>
        internal static string ScanningAndOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the client OCR processing configuration.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client OCR.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether CyviRel Admin will provide the client OCR processing oinformation to the client during login..
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_EnableClientOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_EnableClientOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Client OCR.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_EnableClientOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_EnableClientOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files with Extension.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_FileExtsForOcr__ChildLabel {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_FileExtsForOcr__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A semi-colon list of file extensions for the files that should be processed using the client OCR functionality. If the value is empty, client OCR is performed for all files. (E.g. &quot;doc;dot;rt;tf;txt;pdf&quot;).
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_FileExtsForOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_FileExtsForOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forced File Extension(s) for Client OCR.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_FileExtsForOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_FileExtsForOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether M-Files will use hyper-compression to decrease client OCR processing time and increase OCR quality in images..
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_UseHyperCompressionForClientOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_UseHyperCompressionForClientOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client OCR Hyper-Compression.
        /// </summary>
        internal static string ScanningAndOcr_ClientOcr_UseHyperCompressionForClientOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ClientOcr_UseHyperCompressionForClientOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether CyviRel Admin provide the client scanning configuration information to the clients during login..
        /// </summary>
        internal static string ScanningAndOcr_EnableClientScanning__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_EnableClientScanning__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Client Scanning.
        /// </summary>
        internal static string ScanningAndOcr_EnableClientScanning__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_EnableClientScanning__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the server OCR processing configuration.
        /// </summary>
        internal static string ScanningAndOcr_ServerOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ServerOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server OCR.
        /// </summary>
        internal static string ScanningAndOcr_ServerOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ServerOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether CyviRel Admin should provide the server OCR configuration information to the clients during login..
        /// </summary>
        internal static string ScanningAndOcr_ServerOcr_EnableServerOcr__HelpText {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ServerOcr_EnableServerOcr__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Server OCR.
        /// </summary>
        internal static string ScanningAndOcr_ServerOcr_EnableServerOcr__Label {
            get {
                return ResourceManager.GetString("ScanningAndOcr_ServerOcr_EnableServerOcr__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the M-Files scripting configuration..
        /// </summary>
        internal static string Scripting__HelpText {
            get {
                return ResourceManager.GetString("Scripting__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scripting.
        /// </summary>
        internal static string Scripting__Label {
            get {
                return ResourceManager.GetString("Scripting__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable execution limiting for view events..
        /// </summary>
        internal static string Scripting_LimitViewEventScriptExecutions__HelpText {
            get {
                return ResourceManager.GetString("Scripting_LimitViewEventScriptExecutions__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit View Event Script Executions.
        /// </summary>
        internal static string Scripting_LimitViewEventScriptExecutions__Label {
            get {
                return ResourceManager.GetString("Scripting_LimitViewEventScriptExecutions__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable execution limiting for modification events..
        /// </summary>
        internal static string Scripting_LimitViewModificationEventScriptExecutions__HelpText {
            get {
                return ResourceManager.GetString("Scripting_LimitViewModificationEventScriptExecutions__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit View Modification Event Script Executions.
        /// </summary>
        internal static string Scripting_LimitViewModificationEventScriptExecutions__Label {
            get {
                return ResourceManager.GetString("Scripting_LimitViewModificationEventScriptExecutions__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate M-Files 11.1 Server Scripting Event Handler Compatibility Mode.
        /// </summary>
        internal static string Scripting_CyviRel111EventHandlerCompatibilityMode__HelpText {
            get {
                return ResourceManager.GetString("Scripting_CyviRel111EventHandlerCompatibilityMode__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M-Files 11.1 Event Handler Compatibility.
        /// </summary>
        internal static string Scripting_CyviRel111EventHandlerCompatibilityMode__Label {
            get {
                return ResourceManager.GetString("Scripting_CyviRel111EventHandlerCompatibilityMode__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether unamanaged content is returned to scripting extensions (L-Files based sandboxes).
        /// </summary>
        internal static string Scripting_ReturnUnmanagedContentToExtensions__HelpText {
            get {
                return ResourceManager.GetString("Scripting_ReturnUnmanagedContentToExtensions__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Unmanaged Content to Extensions.
        /// </summary>
        internal static string Scripting_ReturnUnmanagedContentToExtensions__Label {
            get {
                return ResourceManager.GetString("Scripting_ReturnUnmanagedContentToExtensions__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specifies how many script objects can be created for a single script execution.
        ///
        ///Minimum value: 100.
        ///
        ///Maximum value: 100000000 (one hundred million)
        ///
        ///A value of -1 disables the feature..
        /// </summary>
        internal static string Scripting_ScriptObjectCreationLimit__HelpText {
            get {
                return ResourceManager.GetString("Scripting_ScriptObjectCreationLimit__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script Object Creation Limit.
        /// </summary>
        internal static string Scripting_ScriptObjectCreationLimit__Label {
            get {
                return ResourceManager.GetString("Scripting_ScriptObjectCreationLimit__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specific how many script operations can be executed for a single script execution.
        ///
        ///Minimum value: 100
        ///
        ///Maximum value: 100000000 (one hundred million)
        ///
        ///A value of -1 disables the feature..
        /// </summary>
        internal static string Scripting_ScriptOperationLimit__HelpText {
            get {
                return ResourceManager.GetString("Scripting_ScriptOperationLimit__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script Operation Limit.
        /// </summary>
        internal static string Scripting_ScriptOperationLimit__Label {
            get {
                return ResourceManager.GetString("Scripting_ScriptOperationLimit__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines how many script recursions are allowed since the initiation of the first scriptable event during a single script execution.
        ///
        ///Minimum value: 1
        ///
        ///Maximum value: 100000000 (one hundred million)
        ///
        ///A value of -1 disables the feature..
        /// </summary>
        internal static string Scripting_ScriptRecursionDepthLimit__HelpText {
            get {
                return ResourceManager.GetString("Scripting_ScriptRecursionDepthLimit__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script Recursion Limit.
        /// </summary>
        internal static string Scripting_ScriptRecursionDepthLimit__Label {
            get {
                return ResourceManager.GetString("Scripting_ScriptRecursionDepthLimit__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines how many seconds the scripting process should respond before stopping the execution. The value is counted from script event start. This setting does not affect extension execution.
        ///
        ///Minimum value: 1
        ///
        ///Maximum value: 1000000 (one million)
        ///
        ///A value of -1 disables the feature..
        /// </summary>
        internal static string Scripting_ScriptTimeoutInSeconds__HelpText {
            get {
                return ResourceManager.GetString("Scripting_ScriptTimeoutInSeconds__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script Execution Timeout (in Seconds).
        /// </summary>
        internal static string Scripting_ScriptTimeoutInSeconds__Label {
            get {
                return ResourceManager.GetString("Scripting_ScriptTimeoutInSeconds__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the M-Files search configuration.
        /// </summary>
        internal static string Search__HelpText {
            get {
                return ResourceManager.GetString("Search__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string Search__Label {
            get {
                return ResourceManager.GetString("Search__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the amount of documents that are kept active within the combined search index..
        /// </summary>
        internal static string Search_ActiveCombinedIndex__HelpText {
            get {
                return ResourceManager.GetString("Search_ActiveCombinedIndex__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. Active Documents in Combined Index.
        /// </summary>
        internal static string Search_ActiveCombinedIndex__Label {
            get {
                return ResourceManager.GetString("Search_ActiveCombinedIndex__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the amount of documents that are kept active within the file data search index..
        /// </summary>
        internal static string Search_ActiveFiledataIndex__HelpText {
            get {
                return ResourceManager.GetString("Search_ActiveFiledataIndex__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. Active Documents in File Data Index.
        /// </summary>
        internal static string Search_ActiveFiledataIndex__Label {
            get {
                return ResourceManager.GetString("Search_ActiveFiledataIndex__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the amount of objects that are kept active within the metadata search index..
        /// </summary>
        internal static string Search_ActiveMetadataIndex__HelpText {
            get {
                return ResourceManager.GetString("Search_ActiveMetadataIndex__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. Active Objects in Metadata Index.
        /// </summary>
        internal static string Search_ActiveMetadataIndex__Label {
            get {
                return ResourceManager.GetString("Search_ActiveMetadataIndex__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the custom mappings configuration.
        /// </summary>
        internal static string Search_CustomMappings__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Mappings.
        /// </summary>
        internal static string Search_CustomMappings__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mappings.
        /// </summary>
        internal static string Search_CustomMappings_ByClass__ChildLabel {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the custom mappings by class.
        /// </summary>
        internal static string Search_CustomMappings_ByClass__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Mappings by class.
        /// </summary>
        internal static string Search_CustomMappings_ByClass__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The id (e.g. &quot;PD.MyCustomProperty&quot;) or alias (e.g. &quot;MyCustomPropertyAlias&quot;) of the property definition for which the following custom mapping is being defined for. .
        /// </summary>
        internal static string Search_CustomMappings_ByClass_Key__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass_Key__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class Identifier.
        /// </summary>
        internal static string Search_CustomMappings_ByClass_Key__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass_Key__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The property to which property values should be replicated (e.g. &quot;PD.MyInternalProperty&quot;) or alias (e.g. &quot;MyInternalPropertyAlias&quot;)..
        /// </summary>
        internal static string Search_CustomMappings_ByClass_Val__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass_Val__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Mapping.
        /// </summary>
        internal static string Search_CustomMappings_ByClass_Val__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByClass_Val__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mappings.
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the custom mappings by object type.
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Mappings by object type.
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ID or Alias of the source property to which the custom mapping will be applied..
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType_Key__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType_Key__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Identifier.
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType_Key__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType_Key__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ID or Alias of the target property to which the property values should be replicated to..
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType_Val__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType_Val__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Mapping.
        /// </summary>
        internal static string Search_CustomMappings_ByObjectType_Val__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_ByObjectType_Val__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controls whether custom mappings are used..
        /// </summary>
        internal static string Search_CustomMappings_Enabled__HelpText {
            get {
                return ResourceManager.GetString("Search_CustomMappings_Enabled__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        internal static string Search_CustomMappings_Enabled__Label {
            get {
                return ResourceManager.GetString("Search_CustomMappings_Enabled__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the excluded object types configuration.
        /// </summary>
        internal static string Search_ExcludedObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Object Types.
        /// </summary>
        internal static string Search_ExcludedObjectTypes__Label {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Object Types and Classes.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__ChildLabel {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the object types and classes excluded from the file data search configuration.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__HelpText {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Object Types and Classes from File Data Search.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__Label {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireFileDataSearch__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Object Types and Classes.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__ChildLabel {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defined the object types and classes exluded from the metadata search configuration.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__HelpText {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Object Types and Classes from Metadata Search.
        /// </summary>
        internal static string Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__Label {
            get {
                return ResourceManager.GetString("Search_ExcludedObjectTypes_ExcludedObjectTypesInEntireMetadataSearch__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facets.
        /// </summary>
        internal static string Search_Facets__ChildLabel {
            get {
                return ResourceManager.GetString("Search_Facets__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the facets configuration.
        /// </summary>
        internal static string Search_Facets__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facets.
        /// </summary>
        internal static string Search_Facets__Label {
            get {
                return ResourceManager.GetString("Search_Facets__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An alias for the facet. Will be used as the Name element in the returned facet XML..
        /// </summary>
        internal static string Search_Facets_Alias__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Alias__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alias.
        /// </summary>
        internal static string Search_Facets_Alias__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Alias__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A semi-colon-separated list of property definition IDs in the format PD.XX (e.g. &quot;PD.100;PD.200&quot;) which are to be omitted from the facet. Works only with PropertyDef and PropertyValue source types..
        /// </summary>
        internal static string Search_Facets_ExcludePseudoIDs__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_ExcludePseudoIDs__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude PseudoIDs.
        /// </summary>
        internal static string Search_Facets_ExcludePseudoIDs__Label {
            get {
                return ResourceManager.GetString("Search_Facets_ExcludePseudoIDs__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A semi-colon-separated list of value item IDs that are to be omitted from the facet. Works only with ValueList source types..
        /// </summary>
        internal static string Search_Facets_ExcludeValueIDs__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_ExcludeValueIDs__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude Value IDs.
        /// </summary>
        internal static string Search_Facets_ExcludeValueIDs__Label {
            get {
                return ResourceManager.GetString("Search_Facets_ExcludeValueIDs__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A unique id for the facet..
        /// </summary>
        internal static string Search_Facets_Id__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Id__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        internal static string Search_Facets_Id__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Id__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restricts the facet so that only configured object types are collected. If unspecified, all object types are collected..
        /// </summary>
        internal static string Search_Facets_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_ObjectType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Type.
        /// </summary>
        internal static string Search_Facets_ObjectType__Label {
            get {
                return ResourceManager.GetString("Search_Facets_ObjectType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the position of the facet, lowest ordinals come first..
        /// </summary>
        internal static string Search_Facets_Ordinal__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Ordinal__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ordinal.
        /// </summary>
        internal static string Search_Facets_Ordinal__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Ordinal__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a PD ID for n and m ValueList - PD and/or PropertyDef PD facets. Does not actually specify an individual property definition, but rather defines the property definition or value list whose metadata the source property in the facet itself is being used for..
        /// </summary>
        internal static string Search_Facets_PropertyDefPD__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_PropertyDefPD__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Definition or Value List.
        /// </summary>
        internal static string Search_Facets_PropertyDefPD__Label {
            get {
                return ResourceManager.GetString("Search_Facets_PropertyDefPD__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a PD ID for n and m ValueList - PropertyValue PV facets. Does not actually specify an individual property definition, but rather defines the property definition or value list whose metadata the source property in the facet itself is being used for..
        /// </summary>
        internal static string Search_Facets_PropertyDefPV__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_PropertyDefPV__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Definition.
        /// </summary>
        internal static string Search_Facets_PropertyDefPV__Label {
            get {
                return ResourceManager.GetString("Search_Facets_PropertyDefPV__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether the facet is range based..
        /// </summary>
        internal static string Search_Facets_RangeType__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range Type.
        /// </summary>
        internal static string Search_Facets_RangeType__Label {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the range type to numeric..
        /// </summary>
        internal static string Search_Facets_RangeType_Numeric__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType_Numeric__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numeric.
        /// </summary>
        internal static string Search_Facets_RangeType_Numeric__Label {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType_Numeric__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the range type to Predefined Date Past..
        /// </summary>
        internal static string Search_Facets_RangeType_PredefinedDatePast__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType_PredefinedDatePast__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predefined Date Past.
        /// </summary>
        internal static string Search_Facets_RangeType_PredefinedDatePast__Label {
            get {
                return ResourceManager.GetString("Search_Facets_RangeType_PredefinedDatePast__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a Number sequence equal for Year source type [start, stop, step]  where every value equals a year. The element [step equals number of years between the distinct facets. Defines categories for Date Past range types as days in the past [e.g. 1000;730;365;90;30]..
        /// </summary>
        internal static string Search_Facets_RangeValues__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_RangeValues__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range Values.
        /// </summary>
        internal static string Search_Facets_RangeValues__Label {
            get {
                return ResourceManager.GetString("Search_Facets_RangeValues__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of distinct facets to collect and return if there is more than one distinct facet in the result set..
        /// </summary>
        internal static string Search_Facets_ShowMore__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_ShowMore__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of facets to return.
        /// </summary>
        internal static string Search_Facets_ShowMore__Label {
            get {
                return ResourceManager.GetString("Search_Facets_ShowMore__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort the facet by.
        /// </summary>
        internal static string Search_Facets_SortField__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortField__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Field.
        /// </summary>
        internal static string Search_Facets_SortField__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortField__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort the collected facets by the result count (per facet)..
        /// </summary>
        internal static string Search_Facets_SortField_Count__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Count__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result Count.
        /// </summary>
        internal static string Search_Facets_SortField_Count__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Count__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort either the collected facets by the facet name (similar to item title)..
        /// </summary>
        internal static string Search_Facets_SortField_Name__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Name__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facet Name.
        /// </summary>
        internal static string Search_Facets_SortField_Name__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Name__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort the collected facets by the facet value..
        /// </summary>
        internal static string Search_Facets_SortField_Value__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Value__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facet Value.
        /// </summary>
        internal static string Search_Facets_SortField_Value__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortField_Value__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether the facet is sorted using ascending or descending sorting..
        /// </summary>
        internal static string Search_Facets_SortMode__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort Mode.
        /// </summary>
        internal static string Search_Facets_SortMode__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort the collected facets in ascending order (A-Z/1..9)..
        /// </summary>
        internal static string Search_Facets_SortMode_Asc__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode_Asc__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ascending.
        /// </summary>
        internal static string Search_Facets_SortMode_Asc__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode_Asc__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to sort the collected facets in descending order (Z-A/9..1)..
        /// </summary>
        internal static string Search_Facets_SortMode_Desc__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode_Desc__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Descending.
        /// </summary>
        internal static string Search_Facets_SortMode_Desc__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SortMode_Desc__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the source item type for the facet..
        /// </summary>
        internal static string Search_Facets_SourceType__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Type.
        /// </summary>
        internal static string Search_Facets_SourceType__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide collection of distinct values, ranges or features based on the file extensions in the result documents..
        /// </summary>
        internal static string Search_Facets_SourceType_FileExtension__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_FileExtension__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Extension.
        /// </summary>
        internal static string Search_Facets_SourceType_FileExtension__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_FileExtension__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide discrete values, ranges or features based on the search result object types..
        /// </summary>
        internal static string Search_Facets_SourceType_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ObjectType__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Type.
        /// </summary>
        internal static string Search_Facets_SourceType_ObjectType__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ObjectType__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide discrete values, ranges or ddifferent features based on property definitions that point to another objects - lookups..
        /// </summary>
        internal static string Search_Facets_SourceType_PropertyDefinition__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_PropertyDefinition__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Definition.
        /// </summary>
        internal static string Search_Facets_SourceType_PropertyDefinition__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_PropertyDefinition__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide discrete values, ranges or different features based on property values in individual metadata cards..
        /// </summary>
        internal static string Search_Facets_SourceType_PropertyValue__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_PropertyValue__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Value.
        /// </summary>
        internal static string Search_Facets_SourceType_PropertyValue__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_PropertyValue__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide discrete values, ranges or features based on values either in value lists that contain items or property values not pointing (directly) to any other objects - lookups..
        /// </summary>
        internal static string Search_Facets_SourceType_ValueList__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ValueList__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ValueList.
        /// </summary>
        internal static string Search_Facets_SourceType_ValueList__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ValueList__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines a facet that can provide discrete values, ranges or different features based on values in property definitions of object types (PD to PDOT)..
        /// </summary>
        internal static string Search_Facets_SourceType_ValueListOT__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ValueListOT__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ValueListOT.
        /// </summary>
        internal static string Search_Facets_SourceType_ValueListOT__Label {
            get {
                return ResourceManager.GetString("Search_Facets_SourceType_ValueListOT__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether the facet should be transformed into a different type..
        /// </summary>
        internal static string Search_Facets_Transformation__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transformation.
        /// </summary>
        internal static string Search_Facets_Transformation__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to transform the facet into a numeric facet..
        /// </summary>
        internal static string Search_Facets_Transformation_Range__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation_Range__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ranges.
        /// </summary>
        internal static string Search_Facets_Transformation_Range__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation_Range__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines to transform the facet into year facet where every value equals to the year..
        /// </summary>
        internal static string Search_Facets_Transformation_Year__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation_Year__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Years.
        /// </summary>
        internal static string Search_Facets_Transformation_Year__Label {
            get {
                return ResourceManager.GetString("Search_Facets_Transformation_Year__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines the ID of the value list in the format VL.XX (e.g. VL.100) whose items are collected and returned as distinct facets. Works only with ValueList source type..
        /// </summary>
        internal static string Search_Facets_ValueList__HelpText {
            get {
                return ResourceManager.GetString("Search_Facets_ValueList__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value List.
        /// </summary>
        internal static string Search_Facets_ValueList__Label {
            get {
                return ResourceManager.GetString("Search_Facets_ValueList__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines whether to use ordinal sorting when comparing strings (should be faster but causes that &quot;Åker&quot; and &quot;än&quot; are sorted before &quot;Aker&quot; or &quot;an&quot; respectively)..
        /// </summary>
        internal static string Search_Facetss_SortField_Ordinal__HelpText {
            get {
                return ResourceManager.GetString("Search_Facetss_SortField_Ordinal__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force Ordinal Sorting.
        /// </summary>
        internal static string Search_Facetss_SortField_Ordinal__Label {
            get {
                return ResourceManager.GetString("Search_Facetss_SortField_Ordinal__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This section defines the full text search configuration.
        /// </summary>
        internal static string Search_FullTextSearch__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch__HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Text Search.
        /// </summary>
        internal static string Search_FullTextSearch__Label {
            get {
                return ResourceManager.GetString("Search_FullTextSearch__Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Languages.
        /// </summary>
        internal static string Search_FullTextSearch_AdditionalLanguages__ChildLabel {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_AdditionalLanguages__ChildLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines additional lanuage IDs that are utilized when performing (short) OR queries using the search word(s) from their left side [1036;1044] (French;Italian)..
        /// </summary>
        internal static string Search_FullTextSearch_AdditionalLanguages__HelpText {
            get {
                return ResourceManager.GetString("Search_FullTextSearch_AdditionalLanguages__HelpText", resourceCulture);
            }
        }
    }
}
