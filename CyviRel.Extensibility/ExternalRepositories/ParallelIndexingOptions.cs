using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ParallelIndexingOptions
	{
		public virtual uint ParallelIndexers { get; set; }
	}
}
