using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum VersionVisibilityCheckContext
	{
		AclSimulation,
		EventRelay,
	}
}
