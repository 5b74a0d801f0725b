using System;
using CyviRel.Common.Types;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A property value that the host suggests for the metadata card, mapped from a provider's metadata suggestion.
	/// </summary>
	[Serializable]
	public class PropertyValueSuggestion
	{
		/// <summary>
		/// A suggestion of an existing value.
		/// </summary>
		public PropertyValueSuggestion(string displayValue, PropertyValue value, float quality, bool isTrustedByDefault = false)
		{
			this.DisplayValue = displayValue;
			this.Value = value?.Value;
			this.PropertyDef = value?.PropertyDef ?? 0;
			this.Quality = quality;
			this.IsTrustedByDefault = isTrustedByDefault;
		}

		/// <summary>
		/// A suggestion that is searched for by text, and may create a new value list item.
		/// </summary>
		public PropertyValueSuggestion(int propertyDef, string searchValue, float quality, bool isTrustedByDefault, bool createsNewValue)
		{
			this.PropertyDef = propertyDef;
			this.SearchValue = searchValue;
			this.DisplayValue = searchValue;
			this.Quality = quality;
			this.IsTrustedByDefault = isTrustedByDefault;
			this.CreatesNewValue = createsNewValue;
		}

		public string DisplayValue { get; set; }

		/// <summary>
		/// The suggested value of the property.
		/// </summary>
		public TypedValue Value { get; set; }

		public int PropertyDef { get; set; }

		public string SearchValue { get; set; }

		public float Quality { get; set; }

		public bool IsTrustedByDefault { get; set; }

		public bool CreatesNewValue { get; set; }
	}
}
