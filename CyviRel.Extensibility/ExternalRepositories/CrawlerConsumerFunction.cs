using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum CrawlerConsumerFunction
	{
		AuxiliaryMetadataIndex,
		CombinedSearchIndex,
		FileDataSearchIndex,
		MetadataSearchIndex,
	}
}
