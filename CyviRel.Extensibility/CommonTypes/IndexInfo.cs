using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Which index an indexer fills: the repository connection and the data type.
	/// </summary>
	[Serializable]
	[DataContract]
	public class IndexInfo
	{
		[DataMember]
		public string ExternalRepository { get; set; }

		[DataMember]
		public IndexedDataType IndexedDataType { get; set; }
	}
}
