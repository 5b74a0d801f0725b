using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	public enum VersionVisibilityCheckContext
	{
		AclSimulation,
		EventRelay,
	}
}
