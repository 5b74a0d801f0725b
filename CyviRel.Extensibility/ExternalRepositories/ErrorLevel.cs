using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ErrorLevel
	{
		Major,
		FailureNotification,
		Fatal,
	}
}
