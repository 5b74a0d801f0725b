/*
 * Holds two optional switches for the database tables settings. Each is written under its own data
 * contract key and also mapped by a JSON path into the server JSON configuration node, under
 * MFServer.Options.SeparatePropertyStorage.
 */
using System;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.DatabaseTables
{
    /// <summary>
    /// Both properties are bool?, so each has three states. Null is omitted from output because
    /// EmitDefaultValue is off, and it leaves the setting unset. An explicit false is still
    /// written, which a plain bool with the same attribute would drop. Only the second switch
    /// declares an editor default of false; the first has none.
    /// </summary>
    [DataContract]
    public class DatabaseTablesNode
    {
        /* Premium optimization items */

        [DataMember(Name = "populateObjectTypeSpecificTargetBeforeCreatingIndexes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Database.DatabaseTables.PopulateObjectTypeSpecificTargetBeforeCreatingIndexes.Label,
                        HelpText = Strings.Database.DatabaseTables.PopulateObjectTypeSpecificTargetBeforeCreatingIndexes.HelpText,
                        ResourceIdPrefix = "Database_DatabaseTables_PopulateObjectTypeSpecificTargetBeforeCreatingIndexes")]
        [JsonMapping(jsonPath: "$.MFServer.Options.SeparatePropertyStorage.PopulateObjectTypeSpecificTargetBeforeCreatingIndexes",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> PopulateObjectTypeSpecificTargetBeforeCreatingIndexes { get; set; }

        /// <summary>
        /// Its mapped path differs from the first switch only in the last segment, so both values
        /// sit side by side under SeparatePropertyStorage.
        /// </summary>
        [DataMember(Name = "repopulateCommonSourceInsteadOfDelete", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Database.DatabaseTables.RepopulateCommonSourceInsteadOfDelete.Label,
                        HelpText = Strings.Database.DatabaseTables.RepopulateCommonSourceInsteadOfDelete.HelpText,
                        ResourceIdPrefix = "Database_DatabaseTables_RepopulateCommonSourceInsteadOfDelete",
                        DefaultValue = false)]
        [JsonMapping(jsonPath: "$.MFServer.Options.SeparatePropertyStorage.RepopulateCommonSourceInsteadOfDelete",
                     node: MFilesServerConfigurationFileNode.ServerJson)]
        public Nullable<bool> RepopulateCommonSourceInsteadOfDelete { get; set; }
    }
}
