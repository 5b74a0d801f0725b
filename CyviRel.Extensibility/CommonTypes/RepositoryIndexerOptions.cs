using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The vault's settings of one index of a repository connection.
	/// </summary>
	[Serializable]
	public class RepositoryIndexerOptions
	{
		public IndexInfo IndexInfo { get; set; }

		public string ConfigurationNameCbn { get; set; }

		public SearchEngineOptions SearchEngineOptions { get; set; }

		public bool IndexAccessControlLists { get; set; }

		public uint IndexJobBatchSize { get; set; }

		public IndexerPartitioningRule PartitioningRule { get; set; }

		/// <summary>
		/// The vault object types that the index holds.
		/// </summary>
		public IntegerCollection RelevantObjectTypes { get; set; }
	}
}
