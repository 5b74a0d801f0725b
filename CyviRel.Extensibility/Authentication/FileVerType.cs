using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	public enum FileVerType
	{
		LatestFileVersion,
		RepositoryFileVersionId,
	}
}
