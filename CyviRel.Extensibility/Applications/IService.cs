using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// A service that an application offers to the host.
	/// </summary>
	public interface IService
	{
		Guid Guid { get; }

		string Name { get; }
	}
}
