using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class RepositoryIndexerOptions
	{
		public string ConfigurationNameCbn { get; set; }

		public bool IndexAccessControlLists { get; set; }

		public object IndexInfo { get; set; }

		public uint IndexJobBatchSize { get; set; }

		public CyviRel.Common.Types.IndexerPartitioningRule PartitioningRule { get; set; }

		public object RelevantObjectTypes { get; set; }

		public CyviRel.Common.Types.SearchEngineOptions SearchEngineOptions { get; set; }

	}
}
