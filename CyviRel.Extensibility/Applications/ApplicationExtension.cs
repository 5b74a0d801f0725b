using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// An object that an application exposes to other applications through the host.
	/// </summary>
	public abstract class ApplicationExtension : MarshalByRefObject
	{
		public abstract void RegisterTracker(IApplicationExtensionTracker tracker);

		public abstract void UnregisterTracker(IApplicationExtensionTracker tracker);
	}
}
