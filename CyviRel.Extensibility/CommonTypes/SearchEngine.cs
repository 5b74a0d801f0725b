using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum SearchEngine
	{
		DefaultEngine,
		Idol,
		Legacy,
		Lucene,
		MF5,
		MF5_Indexer,
		MicrosoftSearch,
		MicrosoftSearchOnline,
		Sql,
	}
}
