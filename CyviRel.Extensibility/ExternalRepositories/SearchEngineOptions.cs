using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class SearchEngineOptions
	{
		public object Engine { get; set; }

		public object Idol { get; set; }

	}
}
