/*
 * Declares the plain-text extraction settings of a search index, mapped into each element of the
 * Indices array of the IndexJson document. UseCfs is a plain bool that gates the editor: five of
 * the other fields show only while its value is strictly true. IngestionQueueName does not depend
 * on it and uses the present-value test on its own key instead.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.PlainTextExtraction
{
	[DataContract]
	public class PlainTextExtractionNode
	{
		/// <summary>
		/// The property is non-nullable, so with EmitDefaultValue false a false value is omitted
		/// from the output and, when read back, the property stays false. The sibling rules test
		/// .value === true, so only a real boolean true shows them.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UseCFS"
			),
			DataMember(Name = "useCfs", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UseCFS")]
		public bool UseCfs { get; set; }
		
		/// <summary>
		/// 'localhost' is the editor's suggested value; the string property itself starts null.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_CfsHost",
				DefaultValue = "localhost",
				ShowWhen = ".parent._children{ .key == 'useCfs' && .value === true }"
			),
			DataMember(Name = "cfsHost", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].CFSHost")]
		public string CfsHost { get; set; }

		/// <summary>
		/// Min 1 and Max 65535 keep the entry inside the TCP port range, so 0 is rejected.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_CfsPort",
				DefaultValue = 7000,
				Min = 1,
				Max = 65535,
				ShowWhen = ".parent._children{ .key == 'useCfs' && .value === true }"
			),
			DataMember(Name = "cfsPort", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].CFSPort")]
		public int? CfsPort { get; set; }

		/// <summary>
		/// 'NORTHERNEUROPEAN' is offered by the editor only; the property starts null and is then
		/// not written.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_ImportOriginalEncodingForAnsi",
				DefaultValue = "NORTHERNEUROPEAN",
				ShowWhen = ".parent._children{ .key == 'useCfs' && .value === true }"
			),
			DataMember(Name = "importOriginalEncodingForAnsi", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].ImportOriginalEncodingForANSI")]
		public string ImportOriginalEncodingForAnsi { get; set; }
		/// <summary>
		/// The default of 10800 seconds is 3 hours. Min 0 permits zero.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_CfsBatchTimeoutInSeconds",
				DefaultValue = 10800,
				Min = 0,
				ShowWhen = ".parent._children{ .key == 'useCfs' && .value === true }"
			),
			DataMember(Name = "cfsBatchTimeoutInSeconds", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].CFSBatchTimeoutInSeconds")]
		public int? CfsBatchTimeoutInSeconds { get; set; }

		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_FiledataIndexingCfsOutputMonitoringDelayCount",
				DefaultValue = 4,
				Min = 0,
				ShowWhen = ".parent._children{ .key == 'useCfs' && .value === true }"
			),
			DataMember(
				Name = "filedataIndexingCfsOutputMonitoringDelayCount",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].FiledataIndexingCFSOutputMonitoringDelayCount")]
		public int? FiledataIndexingCfsOutputMonitoringDelayCount { get; set; }

		/// <summary>
		/// Unlike the CFS fields, this one is shown through the present-value test on its own key,
		/// so it appears whether or not UseCfs is true.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_IngestionQueueName",
				DefaultValue = "INGEST",
				ShowWhen = ".parent._children{.key == 'ingestionQueueName' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "ingestionQueueName", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].IngestionQueueName")]
		public string IngestionQueueName { get; set; }
	}
}
