using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum PermissionType
	{
		Allow,
		Deny,
	}
}
