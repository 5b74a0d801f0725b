using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// The mappings from suggestion terms to vault properties and value lists.
	/// </summary>
	public interface IMetadataAnalysisValueMappings
	{
		IEnumerable<MetadataSuggestionDeclaration> MetadataSuggestionMappings { get; }
	}
}
