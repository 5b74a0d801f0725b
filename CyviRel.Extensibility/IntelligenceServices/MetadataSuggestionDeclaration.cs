using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class MetadataSuggestionDeclaration
	{
	}
}
