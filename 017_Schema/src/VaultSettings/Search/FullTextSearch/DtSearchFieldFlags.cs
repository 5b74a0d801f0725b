/*
 * Defines the bit-flag options for full-text field handling that the vault settings editor shows.
 * The enum carries [Flags] and is serialized through JsonConfFlagConverter, so one setting holds
 * any combination of members. Each visible member has placeholder Label and HelpText, its own
 * ResourceIdPrefix, and a DefaultValue of false. Members marked Hidden are still legal values, but
 * the editor does not offer them. Every member is a single power of two except
 * HtmlShowHiddenContent, so values are combined with bitwise OR and tested with AND.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using System;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.FullTextSearch
{
	// https://tech.dtsearch.com/doc/4089/noindex
	[Flags]
	[JsonConverter(typeof(JsonConfFlagConverter))]
	public enum DtSearchFieldFlags
	{
		/// <summary>
		/// Zero means no flag is set. With [Flags], a combined value of 0 formats as None, and
		/// (value &amp; None) != 0 is always false, so test for None with equality.
		/// </summary>
		None = 0,

		/// <summary>
		/// Bit 1 is hidden from the editor but is still a legal bit in any combined value.
		/// SkipFilenameFieldPath at 16384 is a separate, independent bit.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		SkipFilenameField = 1,

		/// <summary>
		/// Visible options follow one pattern: placeholder Label and HelpText, a ResourceIdPrefix
		/// of Search_FullTextSearch_FieldFlags_ followed by the member name, and DefaultValue
		/// false, which the trailing F repeats. A new option should copy this pattern and take the
		/// next free power of two.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_SkipDocumentProperties",
			DefaultValue = false)]
		SkipDocumentProperties = 2, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowLinks",
			DefaultValue = false)]
		HtmlShowLinks = 4, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowImgSrc",
			DefaultValue = false)]
		HtmlShowImgSrc = 8, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowComments",
			DefaultValue = false)]
		HtmlShowComments = 16, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowScripts",
			DefaultValue = false)]
		HtmlShowScripts = 32, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowStylesheets",
			DefaultValue = false)]
		HtmlShowStylesheets = 64, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowMetatags",
			DefaultValue = false)]
		HtmlShowMetatags = 128, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlShowNoframesContent",
			DefaultValue = false)]
		HtmlShowNoframesContent = 256, // F

		/// <summary>
		/// This is not a single bit. 508 is 4 + 8 + 16 + 32 + 64 + 128 + 256, the seven flags
		/// HtmlShowLinks through HtmlShowNoframesContent together. Setting it sets all seven.
		/// (value &amp; HtmlShowHiddenContent) != 0 is true when any one of them is set, so compare
		/// with == HtmlShowHiddenContent to require all seven. A value holding exactly those bits
		/// formats as HtmlShowHiddenContent, not as seven names.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		HtmlShowHiddenContent = 508,

		/// <summary>
		/// Hidden bit 512 lies just above the composite's bits, so it is not part of
		/// HtmlShowHiddenContent.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		HtmlNoHeaderFields = 512,

		/*
		 * OFFICE: This flag should only be used when migrating search options from previous versions.
		 * As such, it is deliberately hidden and not documented.
		 */
		[JsonConfEditor(Hidden = true)]
		OfficeSkipHiddenContent = 1024,

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_XmlHideFieldNames",
			DefaultValue = false)]
		XmlHideFieldNames = 2048, // F

		/*
		 * NTFS: This flag should only be used when migrating search options from previous versions.
		 * As such, it is deliberately hidden and not documented.
		 */
		[JsonConfEditor(Hidden = true)]
		ShowNtfsProperties = 4096,

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_XmlSkipAttributes",
			DefaultValue = false)]
		XmlSkipAttributes = 8192, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_SkipFilenameFieldPath",
			DefaultValue = false)]
		SkipFilenameFieldPath = 16384, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_PdfSkipAttachments",
			DefaultValue = false)]
		PdfSkipAttachments = 32768, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlSkipInputValues",
			DefaultValue = false)]
		HtmlSkipInputValues = 65536, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlSkipImageAlt",
			DefaultValue = false)]
		HtmlSkipImageAlt = 131072, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_IncludeFileTypeField",
			DefaultValue = false)]
		IncludeFileTypeField = 262144, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_IncludeFileTypeIdField",
			DefaultValue = false)]
		IncludeFileTypeIdField = 524288, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_SkipDataSourceFields",
			DefaultValue = false)]
		SkipDataSourceFields = 1048576, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_SkipEmailHeaders",
			DefaultValue = false)]
		SkipEmailHeaders = 2097152, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_IndexArchiveFileLists",
			DefaultValue = false)]
		IndexArchiveFileLists = 4194304, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_IncludeDocumentPropertiesCaption",
			DefaultValue = false)]
		IncludeDocumentPropertiesCaption = 8388608, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_ShowImageProperties",
			DefaultValue = false)]
		ShowImageProperties = 16777216, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_SkipEmailProperties",
			DefaultValue = false)]
		SkipEmailProperties = 33554432, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_PdfShowLinks",
			DefaultValue = false)]
		PdfShowLinks = 67108864, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_GenerateMd5Hash",
			DefaultValue = false)]
		GenerateMd5Hash = 134217728, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_GenerateSha256Hash",
			DefaultValue = false)]
		GenerateSha256Hash = 268435456, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_HtmlIndexHeadersAsFields",
			DefaultValue = false)]
		HtmlIndexHeadersAsFields = 536870912, // F

		/// <summary>
		/// 2^30 is the highest single bit that fits a positive value of the int behind this enum.
		/// Every bit from 2^0 to 2^30 is now assigned, so one more option would need the sign bit,
		/// a negative int, or a long underlying type.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_FieldFlags_NormalizeEmailAddresses",
			DefaultValue = false)]
		NormalizeEmailAddresses = 1073741824, // F
	} // enum
} // namespace
