using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ObjectFilteringOption
	{
		public string Extension { get; set; }

	}
}
