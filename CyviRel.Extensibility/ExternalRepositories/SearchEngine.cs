using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum SearchEngine
	{
		DefaultEngine,
		Idol,
		Sql,
		MF5,
		MF5_Indexer,
		Lucene,
		MicrosoftSearch,
		MicrosoftSearchOnline,
		CyviRelFullText,
	}
}
