using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The search engine of an index, as the vault configures it.
	/// </summary>
	[Serializable]
	public class SearchEngineOptions
	{
		public SearchEngine Engine { get; set; }

		public EngineOptions EngineSpecificOptions { get; set; } = new EngineOptions();

		/// <summary>
		/// The settings of the chosen engine.
		/// </summary>
		[Serializable]
		public class EngineOptions
		{
			public EngineOptions()
			{
			}

			public EngineOptions(IdolOptions idol)
			{
				this.Idol = idol;
			}

			public IdolOptions Idol { get; set; }
		}
	}
}
