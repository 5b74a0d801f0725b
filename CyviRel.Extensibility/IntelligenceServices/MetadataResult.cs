using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// The metadata suggestions that a provider extracted.
	/// </summary>
	[Serializable]
	public class MetadataResult
	{
		public List<MetadataSuggestion> Suggestions { get; set; } = new List<MetadataSuggestion>();

		/// <summary>
		/// True if the host may cache the result for the same user and object version.
		/// </summary>
		public bool Cacheable { get; set; }
	}
}
