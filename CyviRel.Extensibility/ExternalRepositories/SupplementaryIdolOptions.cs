using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class SupplementaryIdolOptions
	{
		public virtual ushort CfsPort { get; }

		public virtual SearchEngineContentLimits ContentLimits { get; }

		public virtual uint DistributedIndexPropagationThreshold { get; }

		public virtual uint FiledataIndexingBatchSize { get; }

		public virtual IdolAnsiEncoding ImportOriginalEncodingForAnsi { get; }

		public virtual string ImportOriginalEncodingForAnsiOverride { get; }

		public virtual uint MetadataIndexingBatchSize { get; }

		public virtual List<int> ObjectTypesSearchedSeparately { get; }

		public virtual bool UseCfs { get; }

		public virtual bool UseLanguageAnalyzer { get; }

	}
}
