using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class LoggingOptions
	{
		public bool Enabled { get; set; }

		public object[] SensitivityLevel { get; set; }

	}
}
