using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Which index an indexer fills: the repository connection and the data type.
	/// </summary>
	[Serializable]
	public class IndexInfo
	{
		public string ExternalRepository { get; set; }

		public IndexedDataType IndexedDataType { get; set; }
	}
}
