using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class BooleanValueMetadataSuggestion : MetadataSuggestion
	{
		public bool BooleanValue { get; set; }

		protected override object SuggestedValue => this.BooleanValue;
	}
}
