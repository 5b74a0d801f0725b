using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class DateTimeValueMetadataSuggestion : MetadataSuggestion
	{
		public DateTime DateTimeValue { get; set; }

		protected override object SuggestedValue => this.DateTimeValue;
	}
}
