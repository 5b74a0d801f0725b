using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// How much of a file's text to extract. Options compare by value, so equal options share one extraction.
	/// </summary>
	[Serializable]
	public class ContentExtractionOptions
	{
		public int MaxLength { get; set; } = int.MaxValue;

		public override bool Equals(object obj)
		{
			return obj is ContentExtractionOptions other && other.MaxLength == this.MaxLength;
		}

		public override int GetHashCode()
		{
			return this.MaxLength.GetHashCode();
		}
	}
}
