/*
 * Defines the [Flags] text-processing options for the vault settings editor, serialized through
 * JsonConfFlagConverter so one setting holds any combination. Visible members follow the same
 * placeholder-label and ResourceIdPrefix pattern as the field flags. Hidden members remain legal
 * bits that the editor does not offer.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using System;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.FullTextSearch
{
	// https://tech.dtsearch.com/doc/3004/text-flags
	[Flags]
	[JsonConverter(typeof(JsonConfFlagConverter))]
	public enum DtSearchTextFlags
	{
		None = 0,

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_SkipNumericValues",
			DefaultValue = false)]
		SkipNumericValues = 1, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_SkipXFirstAndLast",
			DefaultValue = false)]
		SkipXFirstAndLast = 2, // F

		/// <summary>
		/// RecognizeDates and the two Presume flags below are independent bits. The enum does not
		/// tie them together.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_RecognizeDates",
			DefaultValue = false)]
		RecognizeDates = 4, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_RecognizeDatesPresumeDMY",
			DefaultValue = false)]
		RecognizeDatesPresumeDmy = 8, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_RecognizeDatesPresumeYMD",
			DefaultValue = false)]
		RecognizeDatesPresumeYmd = 16, // F

		/// <summary>
		/// This is the only option here whose DefaultValue is true, matched by the trailing T. All
		/// other visible options default to false.
		/// </summary>
		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_AutoBreakCJK",
			DefaultValue = true)]
		AutoBreakCjk = 32, // T

		/// <summary>
		/// Bits 64 and 128 are hidden, and bit 1024 has no member, so the visible flags do not form
		/// a contiguous range.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		Reserved1 = 64,

		[JsonConfEditor(Hidden = true)]
		Reserved2 = 128,

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_XmlAsText",
			DefaultValue = false)]
		XmlAsText = 256, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_DatabasesAsText",
			DefaultValue = false)]
		DatabasesAsText = 512, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_HideRevisions",
			DefaultValue = false)]
		HideRevisions = 2048, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_HtmlSkipNav",
			DefaultValue = false)]
		HtmlSkipNav = 4096, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_HtmlIgnoreNoIndex",
			DefaultValue = false)]
		HtmlIgnoreNoIndex = 8192, // F

		[JsonConfEditor(Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Search_FullTextSearch_TextFlags_UseEmailDateAsFileDate",
			DefaultValue = false)]
		UseEmailDateAsFileDate = 16384, // F

		/// <summary>
		/// Bits 2^15 through 2^21 are unassigned. DisableBetaParsers and EnableBetaParsers are
		/// separate bits, so a value with both set can be represented.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		DisableBetaParsers = 4194304,

		[JsonConfEditor(Hidden = true)]
		EnableBetaParsers = 8388608,

		/// <summary>
		/// Bits 2^24 through 2^27 are unassigned. The hidden reserved members occupy 2^28 to 2^30.
		/// </summary>
		[JsonConfEditor(Hidden = true)]
		Reserved4 = 268435456,

		[JsonConfEditor(Hidden = true)]
		Reserved5 = 536870912,

		[JsonConfEditor(Hidden = true)]
		Reserved6 = 1073741824,
	}
}
