using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ErrorReportingLevel
	{
		Disabled,
		Failure,
		Errors,
		IndividualObjects,
		DebugInformation,
	}
}
