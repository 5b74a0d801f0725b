using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	[Serializable]
	public class PropertyValueSuggestionCollection : List<PropertyValueSuggestion>
	{
		public PropertyValueSuggestionCollection()
		{
		}

		public PropertyValueSuggestionCollection(IEnumerable<PropertyValueSuggestion> suggestions) : base(suggestions)
		{
		}
	}
}
