using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor.Components.Arrays;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.StructureMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.RestorePropertiesWithSpecificUser;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing
{
	/// <example><![CDATA[
	///	"Importing": {
	///		"archiveActuallyRestored": false,
	///		"archiveAllowDropoutsInOriginalVaultUponRestore": false,
	///		"archiveAllowUpdatingStructureItemIdentitiesUponRestore": true,
	///		"archiveAllowUpdatingVersionIdentitiesUponRestore": false,
	///		"archiveAvoidReportingSkippedViewsUponRestore": false,
	///		"archiveExcludePropertiesUponRestore": null,
	///		"archiveIgnoreConflictsUponRestore": true,
	///		"archiveIgnoreConnectionStringFromPackageUponRestore": false,
	///		"archiveIgnoreScriptsFromPackageUponRestore": false,
	///		"archiveImportWithConfigurationModeForStructure": true,
	///		"archiveKeepSummaryReportUponRestore": false,
	///		"archiveRestoreWriteEventLog": true,
	///		"archiveSkipSummaryReportUponRestore": false,
	///		"structureMapping": null,
	///		"archiveUseStrictDependencyCheckUponRestore": false,
	///		"restoreFromArchiveBatchSize": 100,
	///		"restorePropertiesWithSpecificUser": null,
	///		"requireChecksumsForFilesDuringImport": false,
	///		"reportLockConflictsToEventLog": false,
	///		"allowSkippingOfObjectsDuringImport": true
	///	}
	/// ]]></example>
	[DataContract]
	public class ImportingNode
	{
		/// <summary>
		/// Defines whether the archive restore operations should ignore the conflicts which occur when
		/// the objects already exist in the target vault.
		/// </summary>
		/// <remarks>
		/// If the parameter is true, the source object is always imported, regardless of whether the target object exists.
		///
		/// If the parameter is false, the GARTANOReport.txt report includes an error any time the target object already exists.
		/// </remarks>
		[DataMember(Name = "archiveIgnoreConflictsUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveIgnoreConflictsUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveIgnoreConflictsUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveIgnoreConflictsUponRestore")]
		public bool? ArchiveIgnoreConflictsUponRestore { get; set; }

		/// <summary>
		/// Defines whether the data connection string information stored with the archive package should be ignored when the
		/// package is restored or whether the connection string in the target vault should be used.
		/// This affects both SQL Server connection string for the content database as well as the URL for filesystem external storage.
		///
		/// If the parameter is true, the data connection information in the target vault is used - the SQL Server connection string in the archive package is ignored.
		/// ArchiveIgnoreConnectionStringFromPackageUponRestore has more importance than ArchiveUseOriginalContentSessionConnectionIfAvailable -parameter.
		///
		/// If the parameter is false, the SQL Server connection string in the archive package is written to the _MFSettings table in the target vault database.
		///
		/// NOTE: Using an ETM in the target system requires an SQL Server connection string
		///       with read-write access for the target vault database, as the restore updates
		///       integration data (External ID counters) in the target system.
		/// </summary>
		[DataMember(Name = "archiveIgnoreConnectionStringFromPackageUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveIgnoreConnectionStringFromPackageUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveIgnoreConnectionStringFromPackageUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveIgnoreConnectionStringFromPackageUponRestore")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.PowerUser)]
		public bool? ArchiveIgnoreConnectionStringFromPackageUponRestore { get; set; }

		/// <summary>
		/// Defines whether any custom contexts or scripts in the archive package should be ignored when the package is restored.
		///
		/// NOTE: If the target vault does not have correct scripts, the vault will not start.
		///       To prevent this , you should check the scripts before restoring.
		/// </summary>
		[DataMember(Name = "archiveIgnoreScriptsFromPackageUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveIgnoreScriptsFromPackageUponRestore")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveIgnoreScriptsFromPackageUponRestore")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.PowerUser)]
		public bool? ArchiveIgnoreScriptsFromPackageUponRestore { get; set; }

		/// <summary>
		/// Defines whether the archive restore operations should update only those parts of the
		/// structure that are visible in the Configuration and NOT in the Complete mode of the
		/// Admin application.
		///
		/// If the parameter is true, all the conflicts in the list below are removed and the target
		/// vault structure takes precedence over the source vault structure. The restore process
		/// restores the structure of the target vault from the source vault only for items that are
		/// visible in the Configuration mode of the Admin application.
		///
		/// If the parameter is false, the following conflicts are reported: 1) the name of the
		/// structure item in the package and the target vault are not the same 2) the numeric
		/// identifier for the structure item in the package and the target vault are not the same
		/// 3) if Import with Mapping Table Settings were on, conflicts mean that for example
		/// identification of mapping is preferred and target vault structure item that has also
		/// mappings is not updated or created.
		///
		/// </summary>
		[DataMember(Name = "archiveImportWithConfigurationModeForStructure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveImportWithConfigurationModeForStructure", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveImportWithConfigurationModeForStructure' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveImportWithConfigurationModeForStructure")]
		public bool? ArchiveImportWithConfigurationModeForStructure { get; set; }

		/// <summary>
		/// Defines whether to keep the restore summary report that is written when ArchiveSkipSummaryReportUponRestore is set to false.
		/// The summary report file is saved to the server's GARTANO folder.
		/// </summary>
		/// <remarks>
		/// If the parameter is true and all the operations were successful, the summary report is kept.
		///
		/// If the parameter is false, the summary report is deleted if all operations were successful.
		/// </remarks>
		[DataMember(Name = "archiveKeepSummaryReportUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveKeepSummaryReportUponRestore", DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveKeepSummaryReportUponRestore")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.PowerUser)]
		public bool? ArchiveKeepSummaryReportUponRestore { get; set; }

		/// <summary>
		/// Defines whether the restore operations write event log entries based on restore process steps.
		/// </summary>
		[DataMember(Name = "archiveRestoreWriteEventLog", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveRestoreWriteEventLog", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveRestoreWriteEventLog")]
		public bool? ArchiveRestoreWriteEventLog { get; set; }

		/// <summary>
		/// Specifies the number of object versions to be restored in a single batch when restoring the archive.
		/// </summary>
		[DataMember(Name = "restoreFromArchiveBatchSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_RestoreFromArchiveBatchSize", DefaultValue = 100)]
		[JsonMapping("ServerJson", "$.MFServer.RestoreFromArchiveBatchSize")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.PowerUser)]
		public int? RestoreFromArchiveBatchSize { get; set; }

		/// <summary>
		/// Restored objects will use the specified user as the value of the specified property.
		/// </summary>
		[DataMember(Name = "restorePropertiesWithSpecificUser", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_RestorePropertiesWithSpecificUser")]
		public List<RestorePropertiesWithSpecificUserNode> RestorePropertiesWithSpecificUser { get; private set; } = new List<RestorePropertiesWithSpecificUserNode>();

		/// <summary>
		/// Defines whether sync conflicts set in the target system, so that the administrator
		/// can (inspect and) resolve them after starting operations in the target system.
		/// </summary>
		[DataMember(Name = "reportLockConflictsToEventLog", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ReportLockConflictsToEventLog", DefaultValue = false, ShowWhen = ".parent._children{.key == 'reportLockConflictsToEventLog' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ReportLockConflictsToEventLog")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.PowerUser)]
		public bool? ReportLockConflictsToEventLog { get; set; }

		/// <summary>
		/// When restoring to a SQL database that also has an External Table Manager with external storages,
		/// this controls whether the object identities should be updated during the restore.
		///
		/// This should typically be enabled for target databases that have nothing, or
		/// have External ID sequences used by an External Table Manager.
		/// </summary>
		[DataMember(Name = "archiveAllowUpdatingStructureItemIdentitiesUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveAllowUpdatingStructureItemIdentitiesUponRestore", DefaultValue = true, ShowWhen = ".parent._children{.key == 'archiveAllowUpdatingStructureItemIdentitiesUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAllowUpdatingStructureItemIdentitiesUponRestore")]
		public bool? ArchiveAllowUpdatingStructureItemIdentitiesUponRestore { get; set; }


		/// <summary>
		/// When restoring to a SQL database that also has an External Table Manager with external storages,
		/// this controls whether the version identities should be updated during the restore.
		///
		/// Setting this to true enables object versions to be restored to versions that already exist in the target vault.
		/// </summary>
		[DataMember(Name = "archiveAllowUpdatingVersionIdentitiesUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveAllowUpdatingVersionIdentitiesUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveAllowUpdatingVersionIdentitiesUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAllowUpdatingVersionIdentitiesUponRestore")]
		public bool? ArchiveAllowUpdatingVersionIdentitiesUponRestore { get; set; }

		/// <summary>
		/// Defines whether the archive restore operations should use strict dependency check before
		/// skipping any (dependent) data.
		///
		/// If the parameter is true, all the dependent objects must be either in package or in the target vault before skipping any data.
		///
		/// If the parameter is false, missing dependencies are accepted and their existence is checked later in the package import process.
		/// </summary>
		[DataMember(Name = "archiveUseStrictDependencyCheckUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveUseStrictDependencyCheckUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveUseStrictDependencyCheckUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveUseStrictDependencyCheckUponRestore")]
		public bool? ArchiveUseStrictDependencyCheckUponRestore { get; set; }

		/// <summary>
		/// Defines whether the archiving operation allows that object versions can be left
		/// deleted or checked in to a view that is no longer available due to the filtering
		/// logic between the vaults. The data will be dropped out in the package manager
		/// target vault (or in other vaults with a new import).
		///
		/// If the parameter is true, the objects can be left into a dropped out status.
		/// The dropped object report is reported in the GARTANOReport.txt file and it is
		/// included in the event log entries as well.
		///
		/// If the parameter is false, the objects are not dropped out of the vault. However,
		/// the archive package creation may fail if there are objects outside the filtering
		/// parameters.
		/// </summary>
		[DataMember(Name = "archiveAllowDropoutsInOriginalVaultUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveAllowDropoutsInOriginalVaultUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveAllowDropoutsInOriginalVaultUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAllowDropoutsInOriginalVaultUponRestore")]
		public bool? ArchiveAllowDropoutsInOriginalVaultUponRestore { get; set; }

		/// <summary>
		/// Defines the list of property definitions to exclude upon restore. Prevents values for the list of excluded values when restoring/importing from an archive package.
		///
		/// For example, the option is useful if the target vault has some extensions relying on values in particular properties.
		///
		/// If this parameter is empty, all property values from the package file are imported.
		/// </summary>
		[DataMember(Name = "archiveExcludePropertiesUponRestore", EmitDefaultValue = false, Order = 99)]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveExcludePropertiesUponRestore")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveExcludePropertiesUponRestore")]
		public List<MFIdentifier> ArchiveExcludePropertiesUponRestore { get; private set; } = new List<MFIdentifier>();

		[DataMember(Name = "requireChecksumsForFilesDuringImport", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_RequireChecksumsForFilesDuringImport", DefaultValue = false, ShowWhen = ".parent._children{.key == 'requireChecksumsForFilesDuringImport' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.RequireChecksumsForFilesDuringImport")]
		public bool? RequireChecksumsForFilesDuringImport { get; set; }

		/// <summary>
		/// Defines whether the archive is actually restored.
		///
		/// If the parameter is true, the package is restored to the target vault based on the
		/// other parameter settings in the archive package.
		///
		/// If the parameter is false, the package restoring is cancelled but the report is
		/// created based on the settings, which can be useful when testing the restore process or checking the potential conflicts.
		/// </summary>
		[DataMember(Name = "archiveActuallyRestored", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveActuallyRestored", DefaultValue = true, ShowWhen = ".parent._children{.key == 'archiveActuallyRestored' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveActuallyRestored")]
		public bool? ArchiveActuallyRestored { get; set; }

		[DataMember(Name = "allowSkippingOfObjectsDuringImport", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_AllowSkippingOfObjectsDuringImport", DefaultValue = true, ShowWhen = ".parent._children{.key == 'allowSkippingOfObjectsDuringImport' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.AllowSkippingOfObjectsDuringImport")]
		public bool? AllowSkippingOfObjectsDuringImport { get; set; }

		/// <summary>
		/// Defines whether to skip writing the restore summary report to a file.
		/// </summary>
		[DataMember(Name = "archiveSkipSummaryReportUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveSkipSummaryReportUponRestore", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveSkipSummaryReportUponRestore' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveSkipSummaryReportUponRestore")]
		public bool? ArchiveSkipSummaryReportUponRestore { get; set; }

		[DataMember(Name = "archiveAvoidReportingSkippedViewsUponRestore", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_ArchiveAvoidReportingSkippedViewsUponRestore", DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAvoidReportingSkippedViewsUponRestore")]
		public bool? ArchiveAvoidReportingSkippedViewsUponRestore { get; set; }

		[DataMember(Name = "structureMapping", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_StructureMapping", ShowWhen = ".parent._children{.key == 'structureMapping' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		public StructureMappingNode StructureMapping { get; set; } = null;
	}
}
