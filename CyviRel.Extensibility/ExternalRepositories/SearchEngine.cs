using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum SearchEngine
	{
		CyviRelFullText,
		Lucene,
		MicrosoftSearch,
		MicrosoftSearchOnline,
		DefaultEngine,
		Idol,
		MF5,
		MF5_Indexer,
		Sql,
	}
}
