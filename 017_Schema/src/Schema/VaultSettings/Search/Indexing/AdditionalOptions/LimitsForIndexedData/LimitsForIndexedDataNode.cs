/*
 * Declares the size and count limits for indexed data as nullable integers. The configuration
 * editor shows them with Min 0, and each is mapped into every element of the Indices array of the
 * IndexJson document. Null values are left out when serialized, so an unset limit writes nothing.
 * Four fields use the shared present-value visibility test, one appears only under a SmartSearch
 * service type, and two are always shown.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.LimitsForIndexedData
{
	[DataContract]
	public class LimitsForIndexedDataNode
	{
		/// <summary>
		/// The property nodes sit three levels below the node that holds serviceType; the test
		/// matches 'SmartSearch' or the number 4.
		/// </summary>
		public const string JsPathSmartSearch = ".parent.parent.parent._children{.key == 'serviceType' && ( .value == 'SmartSearch' || .value == 4 ) }";

		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxFieldLengthKb",
				DefaultValue = 100,
				Min = 0
			),
			DataMember(Name = "maxFieldLengthKb", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxFieldLengthKB")]
		public int? MaxFieldLengthKb { get; set; }

		/// <summary>
		/// ShowWhen looks in the parent for the child keyed samplingFieldLengthKb. It passes when
		/// that value is truthy or is '', false, 0 or zero length, and the key must stay equal to
		/// the DataMember Name. No DefaultValue is given here.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_SamplingFieldLengthKb",
				Min = 0,
				ShowWhen = ".parent._children{.key == 'samplingFieldLengthKb' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "samplingFieldLengthKb", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].SamplingFieldLengthKB")]
		public int? SamplingFieldLengthKb { get; set; }

		/// <summary>
		/// The editor default 0 is itself one of the values the test accepts, so a stored 0 keeps
		/// the field visible.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxFileCount",
				Min = 0,
				DefaultValue = 0,
				ShowWhen = ".parent._children{.key == 'maxFileCount' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxFileCount", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxFileCount")]
		public int? MaxFileCount { get; set; }

		/// <summary>
		/// Min 0 permits a limit of zero; the editor's default of 1000 is never assigned to the
		/// property.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxSubFileCount",
				Min = 0,
				DefaultValue = 1000,
				ShowWhen = ".parent._children{.key == 'maxSubFileCount' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxSubFileCount", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxSubFileCount")]
		public int? MaxSubFileCount { get; set; }

		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxTotalSubFileLengthKb",
				Min = 0,
				DefaultValue = 1000,
				ShowWhen = ".parent._children{.key == 'maxTotalSubFileLengthKb' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
			),
			DataMember(Name = "maxTotalSubFileLengthKb", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxTotalSubFileLengthKB")]
		public int? MaxTotalSubFileLengthKb { get; set; }

		/// <summary>
		/// No ShowWhen, so this limit is always shown; 900 is only the editor's default.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxTotalFileDataLengthKb",
				DefaultValue = 900,
				Min = 0
			),
			DataMember(
				Name = "maxTotalFileDataLengthKb",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxTotalFileDataLengthKB")]
		public int? MaxTotalFileDataLengthKb { get; set; }

		/// <summary>
		/// The ShowWhen holds the same text as JsPathSmartSearch, written out rather than
		/// referenced, so editing the constant leaves this rule as it is.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxPropertyValueLengthInCharacters",
				Min = 0,
				DefaultValue = 10000,
				ShowWhen = ".parent.parent.parent._children{.key == 'serviceType' && ( .value == 'SmartSearch' || .value == 4 ) }"
			),
			DataMember(
				Name = "maxPropertyValueLengthInCharacters",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxPropertyValueLengthInCharacters")]
		public int? MaxPropertyValueLengthInCharacters { get; set; }
	}
}
