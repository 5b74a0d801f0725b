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
		public virtual ushort CfsPort { get; set; }

		public virtual bool UseCfs { get; set; }

		public virtual IdolAnsiEncoding ImportOriginalEncodingForAnsi { get; set; }

		/// <summary>
		/// An encoding name that replaces <see cref="ImportOriginalEncodingForAnsi"/>, if set.
		/// </summary>
		public virtual string ImportOriginalEncodingForAnsiOverride { get; set; }

		public virtual bool UseLanguageAnalyzer { get; set; } = true;

		public virtual SearchEngineContentLimits ContentLimits { get; set; } = new SearchEngineContentLimits();

		public virtual uint DistributedIndexPropagationThreshold { get; set; }

		public virtual List<int> ObjectTypesSearchedSeparately { get; set; } = new List<int>();

		public virtual uint MetadataIndexingBatchSize { get; set; }

		public virtual uint FiledataIndexingBatchSize { get; set; }
	}
}
