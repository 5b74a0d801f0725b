using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The language that the server detected in a file's text.
	/// </summary>
	[Serializable]
	public class LanguageDetectionResult
	{
		public string Language { get; set; }
	}
}
