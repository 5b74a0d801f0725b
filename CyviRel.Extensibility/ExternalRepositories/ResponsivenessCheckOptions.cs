using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ResponsivenessCheckOptions
	{
		public sbyte CheckPeriodInSeconds { get; set; }

		public bool Enabled { get; set; }

		public bool ReportErrorsToEventLog { get; set; }

		public sbyte TimeoutInSeconds { get; set; }

	}
}
