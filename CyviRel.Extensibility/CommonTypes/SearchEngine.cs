using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The search engines of the server.
	/// </summary>
	public enum SearchEngine
	{
		DefaultEngine,
		Idol,
		Sql,
		MF5,
		MF5_Indexer,
		Legacy,
		Lucene,
		MicrosoftSearch,
		MicrosoftSearchOnline,
		CyviRelFullText,
	}
}
