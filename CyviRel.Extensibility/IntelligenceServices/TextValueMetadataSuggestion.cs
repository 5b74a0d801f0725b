using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class TextValueMetadataSuggestion : MetadataSuggestion
	{
		public string DisplayValue { get; set; }

		protected override object SuggestedValue => this.DisplayValue;
	}
}
