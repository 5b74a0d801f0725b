using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	public enum ObjVerVersionType
	{
		Latest,
		RepositoryObjectVersionId,
	}
}
