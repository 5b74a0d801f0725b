using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ErrorReportingLevel
	{
		DebugInformation,
		Disabled,
		Errors,
		Failure,
		IndividualObjects,
	}
}
