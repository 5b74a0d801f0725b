using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class DateValueMetadataSuggestion : MetadataSuggestion
	{
		public int Year { get; set; }

		public int Month { get; set; }

		public int Day { get; set; }

		protected override object SuggestedValue => Tuple.Create(this.Year, this.Month, this.Day);
	}
}
