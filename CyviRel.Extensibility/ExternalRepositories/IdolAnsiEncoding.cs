using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum IdolAnsiEncoding
	{
		Arabic,
		ArabicIso,
		ArabicMacintosh,
		Ascii,
		AsciiIbm,
		ChineseSimplified,
		ChineseTraditional,
		Cp1252,
		Cyrillic,
		CyrillicDos,
		CyrillicIso,
		CyrillicKoi8,
		EasternEuropean,
		EasternEuropeanIso,
		Euc,
		Greek,
		GreekIso,
		Hebrew,
		HebrewIso,
		Jis,
		Korean,
		Latin3,
		Latin5,
		Latin6,
		Latin7,
		Latin9,
		NorthernEuropean,
		NorthernEuropeanIso,
		ShiftJis,
		Thai,
		Turkish,
		Ucs2,
		Utf8,
		Vietnamese,
		WesternEuropean,
	}
}
