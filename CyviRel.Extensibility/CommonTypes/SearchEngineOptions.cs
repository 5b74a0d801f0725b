using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class SearchEngineOptions
	{
		public object Engine { get; set; }

		public object EngineSpecificOptions { get; set; }

	}
}
