using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The search engine that indexes a repository.
	/// </summary>
	[Serializable]
	public class SearchEngineOptions
	{
		public virtual SearchEngine Engine { get; set; }

		/// <summary>
		/// The IDOL settings, when the engine is IDOL.
		/// </summary>
		public virtual IdolOptions Idol { get; set; }
	}
}
