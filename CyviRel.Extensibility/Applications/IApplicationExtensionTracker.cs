using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// Tracks an application extension on behalf of its user.
	/// </summary>
	public interface IApplicationExtensionTracker
	{
	}
}
