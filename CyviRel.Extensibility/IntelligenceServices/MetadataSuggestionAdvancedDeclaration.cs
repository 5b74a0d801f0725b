using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// Filters and matching rules for the suggestions of one term.
	/// </summary>
	[Serializable]
	public class MetadataSuggestionAdvancedDeclaration
	{
		public double MinConfidence { get; set; }

		public double MinConfidenceForNewValues { get; set; }

		public int MinLength { get; set; }

		public List<string> IgnoredValues { get; set; } = new List<string>();

		public bool AllowTextBasedMatchingAsFallback { get; set; }

		public bool AllowNewValuesByTextBasedMatchingAsFallback { get; set; }

		public bool AllowNewValuesByTextBasedMatchingWithoutPremappedValues { get; set; }

		public int PartialMatchIgnoreThreshold { get; set; }

		public double StartsWithPenalty { get; set; }

		public double ExtraWordPenalty { get; set; }

		public bool PenaltyOnExtraCharacters { get; set; }
	}
}
