using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whether the connector itself filters objects (by file extension).
	/// </summary>
	[Flags]
	public enum FilteringCapabilities
	{
		None = 0,
		Native = 1,
	}
}
