using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// The configuration of an intelligence provider instance.
	/// </summary>
	[Serializable]
	public class IntelligenceServiceDeclaration
	{
		public bool Enabled { get; set; }

		public List<MetadataSuggestionDeclaration> Suggestions { get; set; } = new List<MetadataSuggestionDeclaration>();

		/// <summary>
		/// A text property that receives the raw suggestions for diagnostics, if set.
		/// </summary>
		public int? DiagnosticsOutputPropertyDefId { get; set; }

		public uint MaxNumberOfSuggestionsPerTerm { get; set; } = 10;

		public uint TimeoutInSeconds { get; set; }
	}
}
