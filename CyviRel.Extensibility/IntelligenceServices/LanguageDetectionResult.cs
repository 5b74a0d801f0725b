using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// The language that the server detected in a text.
	/// </summary>
	[Serializable]
	public class LanguageDetectionResult
	{
		public string Language { get; set; }
	}
}
