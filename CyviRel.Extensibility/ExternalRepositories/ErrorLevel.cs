using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ErrorLevel
	{
		Fatal,
		FailureNotification,
		Major,
	}
}
