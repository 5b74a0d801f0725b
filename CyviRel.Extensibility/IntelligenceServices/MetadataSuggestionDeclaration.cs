using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Terminologies;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// Maps a term of a provider to a value list (Value mode) or to a property (PropertyValue mode).
	/// </summary>
	[Serializable]
	public class MetadataSuggestionDeclaration
	{
		public string Term { get; set; }

		public TermMode Mode { get; set; }

		public int? TypeId { get; set; }

		public int? PropertyDefId { get; set; }

		public List<InstanceTerm> InstanceTerms { get; set; }

		public MetadataSuggestionAdvancedDeclaration AdvancedSettings { get; set; } = new MetadataSuggestionAdvancedDeclaration();
	}
}
