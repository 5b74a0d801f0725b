using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class SearchEngineContentLimits
	{
		public virtual uint MaxFieldLengthKb { get; set; }

		public virtual uint MaxSubFileCount { get; set; }

		public virtual uint MaxTotalFileDataLengthKb { get; set; }

		public virtual uint MaxTotalSubFileLengthKb { get; set; }

		public virtual uint SamplingFieldLengthKb { get; set; }
	}
}
