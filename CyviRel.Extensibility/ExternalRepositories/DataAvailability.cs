using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum DataAvailability
	{
		Available,
		NotSet,
		VersionIdentityOnly,
	}
}
