/*
 * Groups the data export settings into one default block and a list of per-dataset entries,
 * serialized as defaultSettings and byDataset. Their Order values of 1 and 99 write the defaults
 * ahead of the list.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport.DefaultSettings;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport.ByDataset;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport
{
    [DataContract]
    public class DataExportNode
	{
		[DataMember(Name = "defaultSettings", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_DefaultSettings")]
		public DefaultSettingsNode DefaultSettings { get; set; }

		/// <summary>
		/// The list starts empty and has a private setter, so callers change its contents but never
		/// replace it. An empty list is not null, so EmitDefaultValue does not drop it.
		/// </summary>
		[DataMember(Name = "byDataset", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport_ByDataset")]
		public List<ByDatasetNode> ByDataset { get; private set; } = new List<ByDatasetNode>();
	}
}
