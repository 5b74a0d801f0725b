using System;

namespace CyviRel.Common.Types
{
	public enum ObjVerVersionType
	{
		Latest,
		Specific,
		RepositoryObjectVersionId,
	}
}
