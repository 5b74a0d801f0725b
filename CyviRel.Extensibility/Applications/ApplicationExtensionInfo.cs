using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// An extension together with the application that offers it.
	/// </summary>
	[Serializable]
	public class ApplicationExtensionInfo
	{
		public ApplicationInfo ApplicationInfo { get; set; }

		public ExtensionInfo ExtensionInfo { get; set; }
	}
}
