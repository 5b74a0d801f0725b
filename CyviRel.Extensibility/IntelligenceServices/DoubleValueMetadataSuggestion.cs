using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class DoubleValueMetadataSuggestion : MetadataSuggestion
	{
		public double DoubleValue { get; set; }

		protected override object SuggestedValue => this.DoubleValue;
	}
}
