using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How much of the repository's data the log may show; each level allows the ones below it.
	/// </summary>
	public enum LoggingSensitivityLevel
	{
		NoSensitiveData,
		IdentitiesOnly,
		AllData,
	}

	public static class LoggingSensitivityLevelExtensions
	{
		/// <summary>
		/// True if data of the given sensitivity may be logged at this level.
		/// </summary>
		public static bool CanLogData(this LoggingSensitivityLevel level, LoggingSensitivityLevel data)
		{
			return level >= data;
		}

		public static bool IsLoggingSensitiveDataAllowed(this LoggingSensitivityLevel level)
		{
			return level > LoggingSensitivityLevel.NoSensitiveData;
		}
	}
}
