using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum FileContainerType
	{
		None,
		Container,
	}
}
