using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class SearchEngineContentLimits
	{
		public virtual uint MaxFieldLengthKb { get; }

		public virtual uint MaxSubFileCount { get; }

		public virtual uint MaxTotalFileDataLengthKb { get; }

		public virtual uint MaxTotalSubFileLengthKb { get; }

		public virtual uint SamplingFieldLengthKb { get; }
	}
}
