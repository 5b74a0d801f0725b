using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class IntValueMetadataSuggestion : MetadataSuggestion
	{
		public int IntegerValue { get; set; }

		protected override object SuggestedValue => this.IntegerValue;
	}
}
