using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whether and how much the host logs of a connection.
	/// </summary>
	[Serializable]
	public class LoggingOptions
	{
		public bool Enabled { get; set; }

		public LoggingSensitivityLevel SensitivityLevel { get; set; } = LoggingSensitivityLevel.NoSensitiveData;
	}

	/// <summary>
	/// The logging options when nothing is configured.
	/// </summary>
	[Serializable]
	public class DefaultLoggingOptions : LoggingOptions
	{
	}
}
