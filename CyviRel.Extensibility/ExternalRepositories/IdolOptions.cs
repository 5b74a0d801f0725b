using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class IdolOptions
	{
		public object DistributedAciPort { get; set; }

		public object DistributedAciPortForDah { get; set; }

		public object DistributedAciPortForDih { get; set; }

		public object DistributedIndexingPort { get; set; }

		public object Hostname { get; set; }

		public string IndexNameOverride { get; set; }

		public object ServerAciPort { get; set; }

		public object ServerIndexingPort { get; set; }

		public object SupplementaryOptions { get; set; }

		public object Version { get; set; }

	}
}
