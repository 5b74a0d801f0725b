using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// An item of the repository that is also an item of the vault, with the vault's identity (e.g. a vault user as a subject).
	/// </summary>
	public interface IInternalIdentity<T>
	{
		T InternalIdentity { get; }
	}
}
