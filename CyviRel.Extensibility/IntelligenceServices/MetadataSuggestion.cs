using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A value that an intelligence provider suggests for a term.
	/// </summary>
	[Serializable]
	public abstract class MetadataSuggestion
	{
		/// <summary>
		/// Equality of suggestions by term type and suggested value (confidence is ignored).
		/// </summary>
		public static IEqualityComparer<MetadataSuggestion> SuggestionValueComparer { get; } = new ValueComparer();

		/// <summary>
		/// The term (type) that the value is suggested for.
		/// </summary>
		public string Type { get; set; }

		public double Confidence { get; set; }

		public bool IsTrustedByDefault { get; set; }

		/// <summary>
		/// The suggested value in a form that compares equal for equal values.
		/// </summary>
		protected abstract object SuggestedValue { get; }

		private class ValueComparer : IEqualityComparer<MetadataSuggestion>
		{
			public bool Equals(MetadataSuggestion x, MetadataSuggestion y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null || x.GetType() != y.GetType())
					return false;
				return string.Equals(x.Type, y.Type) && object.Equals(x.SuggestedValue, y.SuggestedValue);
			}

			public int GetHashCode(MetadataSuggestion obj)
			{
				return (obj.Type ?? "").GetHashCode() ^ (obj.SuggestedValue?.GetHashCode() ?? 0);
			}
		}
	}
}
