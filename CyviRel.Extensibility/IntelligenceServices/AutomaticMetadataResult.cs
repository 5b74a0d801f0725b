using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class AutomaticMetadataResult
	{
		public PropertyValueSuggestionCollection PropertyValueSuggestions { get; set; } = new PropertyValueSuggestionCollection();
	}
}
