using System;

namespace CyviRel.Common.Types
{
	public enum FileVerType
	{
		LatestFileVersion,
		Specific,
		RepositoryFileVersionId,
	}
}
