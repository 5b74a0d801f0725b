using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class TimeValueMetadataSuggestion : MetadataSuggestion
	{
		public int Hour { get; set; }

		public int Minute { get; set; }

		public int Second { get; set; }

		protected override object SuggestedValue => Tuple.Create(this.Hour, this.Minute, this.Second);
	}
}
