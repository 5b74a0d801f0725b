using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum VersionVisibilityCheckContext
	{
		AclSimulation,
		EventRelay,
	}
}
