/*
 * Holds the Word section of the PDF converter settings: font embedding and locale strings, a
 * source size limit, two flags and a nested hyphenation options node. The plain values map under
 * $.MFServer.PDFConverter.Word, and so do the nested node's values, which keeps the server JSON
 * flat. The editor couples hyphenateEnabled with hyphenateOptions, showing the options node only
 * once the flag is exactly true. The size limit, that flag and the options node can be changed
 * only at the system-administrator level.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Word.HyphenateOptions;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Word
{
	[DataContract]
	public class WordNode
	{
		/// <summary>
		/// The default is the string EmbedAll; no list of allowed values is given here.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "fontEmbeddingMode")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_FontEmbeddingMode",
			DefaultValue = "EmbedAll"
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.FontEmbeddingMode")]
		public string FontEmbeddingMode { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "formattingLocale")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_FormattingLocale",
			DefaultValue = false
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.FormattingLocale")]
		public string FormattingLocale { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSourceFileSizeInBytes")]
		[JsonConfIntegerEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_MaxSourceFileSizeInBytes",
			DefaultValue = 10485760,
			Min = 0
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.MaxSourceFileSizeInBytes")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public int? MaxSourceFileSizeInBytes { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "preconvertNumbers")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_PreconvertNumbers",
			DefaultValue = false
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.PreconvertNumbers")]
		public bool? PreconvertNumbers { get; set; }

		/// <summary>
		/// The ShowWhen test finds this member among its parent's children by its own key. It holds
		/// for a truthy value and also for '', false, 0 or an empty-length value, so the flag stays
		/// visible whether set or cleared.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "hyphenateEnabled")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_HyphenateEnabled",
			DefaultValue = false,
			ShowWhen =
				".parent._children{.key == 'hyphenateEnabled' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.HyphenateEnabled")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public bool? HyphenateEnabled { get; set; }

		/// <summary>
		/// Shown only when sibling hyphenateEnabled is strictly === true, so false, null or the
		/// string 'true' all hide it.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "hyphenateOptions")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_HyphenateOptions",
			ShowWhen = ".parent._children{ .key === 'hyphenateEnabled' && .value === true }"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public HyphenateOptionsNode HyphenateOptions { get; set; }
	}
}
