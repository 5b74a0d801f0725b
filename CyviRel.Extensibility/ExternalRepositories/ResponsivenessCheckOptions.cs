using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How the host checks that a connection still answers.
	/// </summary>
	[Serializable]
	public class ResponsivenessCheckOptions
	{
		public bool Enabled { get; set; }

		public uint TimeoutInSeconds { get; set; } = 60;

		public uint CheckPeriodInSeconds { get; set; } = 60;

		public bool ReportErrorsToEventLog { get; set; } = true;
	}
}
