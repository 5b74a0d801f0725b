/*
 * Wraps the data export settings as the single dataExport member of the reporting section. A null
 * DataExport is omitted from serialized output because EmitDefaultValue is false.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

using CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting.DataExport;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Reporting
{
    [DataContract]
    public class ReportingNode
	{
		[DataMember(Name = "dataExport", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Reporting_DataExport")]
		public DataExportNode DataExport { get; set; }
	}
}
