/*
 * Holds the Word hyphenation options: a dictionary path and two flags. Each maps to a property
 * directly under $.MFServer.PDFConverter.Word in the server JSON rather than to a nested
 * hyphenation object. WordNode shows this node in the editor only when its hyphenateEnabled
 * sibling is exactly true.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.PdfConversion.Word.HyphenateOptions
{
	[DataContract]
	public class HyphenateOptionsNode
	{
		/// <summary>
		/// Orders 1, 2 and 3 serialize the members in declaration order, instead of the shared 99
		/// used elsewhere. The default path string ends with a backslash.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1, Name = "dictionaryPath")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_HyphenateOptions_DictionaryPath",
			DefaultValue = "C:\\Hyphenation\\"
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.DictionaryPath")]
		public string DictionaryPath { get; set; }

		/// <summary>
		/// The editor default is true. A null value is omitted from the serialized data.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 2, Name = "hyphenateOnlyAutoHyphenated")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_HyphenateOptions_HyphenateOnlyAutoHyphenated",
			DefaultValue = true
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.HyphenateOnlyAutoHyphenated")]
		public bool? HyphenateOnlyAutoHyphenated { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 3, Name = "noUglyHyphenation")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "PdfConversion_Word_HyphenateOptions_NoUglyHyphenation",
			DefaultValue = true
		)]
		[JsonMapping(ConfigurationMode.ServerJson, "$.MFServer.PDFConverter.Word.NoUglyHyphenation")]
		public bool? NoUglyHyphenation { get; set; }
	}
}
