using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whether an object of the repository can be in more than one folder.
	/// </summary>
	[Flags]
	public enum MultipleLocationCapabilities
	{
		None = 0,
		ObjectsInMultipleFolders = 1,
	}
}
