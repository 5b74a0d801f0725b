using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Further IDOL settings; the defaults apply where a connector does not override them.
	/// </summary>
	[Serializable]
	public class SupplementaryIdolOptions
	{
		public virtual ushort CfsPort { get; }

		public virtual bool UseCfs { get; }

		public virtual IdolAnsiEncoding ImportOriginalEncodingForAnsi { get; }

		/// <summary>
		/// An encoding name that replaces <see cref="ImportOriginalEncodingForAnsi"/>, if set.
		/// </summary>
		public virtual string ImportOriginalEncodingForAnsiOverride { get; }

		public virtual bool UseLanguageAnalyzer { get; } = true;

		public virtual SearchEngineContentLimits ContentLimits { get; } = new SearchEngineContentLimits();

		public virtual uint DistributedIndexPropagationThreshold { get; }

		public virtual List<int> ObjectTypesSearchedSeparately { get; } = new List<int>();

		public virtual uint MetadataIndexingBatchSize { get; }

		public virtual uint FiledataIndexingBatchSize { get; }
	}
}
