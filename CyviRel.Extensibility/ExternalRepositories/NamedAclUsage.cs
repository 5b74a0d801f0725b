using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// When a named access control list of the vault is used for the repository's objects.
	/// </summary>
	public enum NamedAclUsage
	{
		None,
		Always,
		IfEmpty,
		FromNamedAcl,
	}
}
