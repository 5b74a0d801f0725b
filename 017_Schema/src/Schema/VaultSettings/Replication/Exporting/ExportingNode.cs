/*
 * Describes the replication exporting settings as a data contract that the VAF configuration
 * attributes turn into an editor: flags, an object type, three identifier lists and two nested
 * nodes. Most members pair with a key under $.MFServer in the ServerJson target. BatchSizes and
 * PdfConversion carry no mapping of their own, and their members map straight to $.MFServer keys,
 * so nesting in the editor does not nest the server JSON. Null members and null nodes are omitted
 * on serialization because EmitDefaultValue is false.
 */
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Exporting.BatchSizes;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Exporting.PdfConversion;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Exporting
{
	[DataContract]
	public class ExportingNode
	{
		/// <summary>
		/// ShowWhen filters this node's siblings for the entry keyed
		/// archiveAvoidDuplicateDocumentFilesInIdStructure. It passes when that value is truthy or
		/// is '', false, 0 or of zero length, so only values such as null or undefined fail. The
		/// same expression, with each member's own key, recurs on the other members that carry
		/// ShowWhen. The mapped key ends in IDStructure with capitals.
		/// </summary>
		[DataMember(Name = "archiveAvoidDuplicateDocumentFilesInIdStructure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveAvoidDuplicateDocumentFilesInIdStructure", DefaultValue = true, ShowWhen = ".parent._children{.key == 'archiveAvoidDuplicateDocumentFilesInIdStructure' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAvoidDuplicateDocumentFilesInIDStructure")]
		public bool? ArchiveAvoidDuplicateDocumentFilesInIdStructure { get; set; }
		/// <summary>
		/// Changes to this node are limited to the SystemAdmin level. If the node is null it is
		/// omitted entirely, which leaves every batch size in it unset.
		/// </summary>
		[DataMember(Name = "batchSizes", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_BatchSizes", ShowWhen = ".parent._children{.key == 'batchSizes' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public BatchSizesNode BatchSizes { get; set; }
		/// <summary>
		/// AllowEmpty lets the identifier be left blank, and the editor default is 0. As a
		/// reference-type member it is dropped from output only when null.
		/// </summary>
		[DataMember(Name = "archiveOldVersionsObjectType", EmitDefaultValue = false, Order = 99)]
		[MFObjType(AllowEmpty = true)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveOldVersionsObjectType", DefaultValue = 0, ShowWhen = ".parent._children{.key == 'archiveOldVersionsObjectType' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveOldVersionsObjectType")]
		public MFIdentifier ArchiveOldVersionsObjectType { get; set; }
		[DataMember(Name = "exportFormattedXml", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ExportFormattedXml", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.ExportFormattedXml")]
		public bool? ExportFormattedXml { get; set; }
		/// <summary>
		/// This flag and ArchiveCleanupOnFailure both default to true, and both are limited to
		/// SystemAdmin for changes. Neither has a ShowWhen condition, and the same holds for
		/// ExportFormattedXml.
		/// </summary>
		[DataMember(Name = "archiveCleanupOnEmptyPackage", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveCleanupOnEmptyPackage", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveCleanupOnEmptyPackage")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public bool? ArchiveCleanupOnEmptyPackage { get; set; }
		[DataMember(Name = "archiveCleanupOnFailure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveCleanupOnFailure", DefaultValue = true)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveCleanupOnFailure")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public bool? ArchiveCleanupOnFailure { get; set; }
		[DataMember(Name = "archiveExportWithConfigurationModeForStructure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveExportWithConfigurationModeForStructure", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveExportWithConfigurationModeForStructure' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveExportWithConfigurationModeForStructure")]
		public bool? ArchiveExportWithConfigurationModeForStructure { get; set; }
		/// <summary>
		/// The mapped key spells IDs in capitals, so the path string, not the property name,
		/// decides which server key is written.
		/// </summary>
		[DataMember(Name = "archiveIncludeIdsInNamesInFileStructure", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveIncludeIdsInNamesInFileStructure", DefaultValue = true, ShowWhen = ".parent._children{.key == 'archiveIncludeIdsInNamesInFileStructure' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveIncludeIDsInNamesInFileStructure")]
		public bool? ArchiveIncludeIdsInNamesInFileStructure { get; set; }
		/// <summary>
		/// Unlike BatchSizes, this node has neither ShowWhen nor a Security restriction, though one
		/// of its own members is restricted.
		/// </summary>
		[DataMember(Name = "pdfConversion", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_PdfConversion")]
		public PdfConversionNode PdfConversion { get; set; }
		[DataMember(Name = "archiveAvoidReportingSkippedViews", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveAvoidReportingSkippedViews", DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAvoidReportingSkippedViews")]
		public bool? ArchiveAvoidReportingSkippedViews { get; set; }
		[DataMember(Name = "archiveSkipFileContent", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveSkipFileContent", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveSkipFileContent' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveSkipFileContent")]
		public bool? ArchiveSkipFileContent { get; set; }
		/// <summary>
		/// This is the only non-nullable flag here. With EmitDefaultValue false, a value of false
		/// is not emitted, so an explicit false and an absent value serialize the same way. An
		/// object built through its constructor starts at false.
		/// </summary>
		[DataMember(Name = "archiveAllowUpdatingVersionIdentities", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveAllowUpdatingVersionIdentities", DefaultValue = false, ShowWhen = ".parent._children{.key == 'archiveAllowUpdatingVersionIdentities' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveAllowUpdatingVersionIdentities")]
		public bool ArchiveAllowUpdatingVersionIdentities { get; set; }
		/// <summary>
		/// The initializer creates the list, so an object built through its constructor starts with
		/// a non-null, empty list. The private setter leaves outside code to change its contents
		/// rather than replace it. An empty list is not null, so EmitDefaultValue does not drop it.
		/// ChildName supplies the label for each entry.
		/// </summary>
		[DataMember(Name = "archiveExcludeOTsFromStructure", EmitDefaultValue = false, Order = 99)]
		[MFObjType(AllowEmpty = true)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveExcludeOTsFromStructure")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveExcludeOTsFromStructure")]
		public List<MFIdentifier> ArchiveExcludeOTsFromStructure { get; private set; } = new List<MFIdentifier>();
		/// <summary>
		/// This follows the same list pattern, but MFPropertyDef marks the entries as property
		/// definitions, and empty entries are allowed.
		/// </summary>
		[DataMember(Name = "archiveExcludePDsFromStructure", EmitDefaultValue = false, Order = 99)]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveExcludePDsFromStructure")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveExcludePDsFromStructure")]
		public List<MFIdentifier> ArchiveExcludePDsFromStructure { get; private set; } = new List<MFIdentifier>();
		/// <summary>
		/// This matches the previous list apart from its key and resource prefix, so both hold
		/// property definitions under different server keys.
		/// </summary>
		[DataMember(Name = "archiveExcludeProperties", EmitDefaultValue = false, Order = 99)]
		[MFPropertyDef(AllowEmpty = true)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Exporting_ArchiveExcludeProperties")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveExcludeProperties")]
		public List<MFIdentifier> ArchiveExcludeProperties { get; private set; } = new List<MFIdentifier>();
	}
}
