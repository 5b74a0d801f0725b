using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum RequestPartUsage
	{
		Ignored,
		Indexing,
		InputOutput,
		MayBeUsed,
		MustBeUsedIfNoError,
		NoRequest,
		NotNeeded,
		NotRequired,
		NotUsed,
		Optional,
		OutOfBand,
		Request,
		Required,
		ReturnForbidden,
		Unnecessary,
	}
}
