using System;
using System.IO;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A file that a provider analyzes; the host serves its content, text and language.
	/// </summary>
	public interface IFileContentSource
	{
		string Extension { get; }

		long Size { get; }

		Stream GetFileStream();

		string GetAsText(int maxLength = int.MaxValue);

		string GetAsText(ContentExtractionOptions options);

		LanguageDetectionResult DetectLanguage();
	}
}
