using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Which items of the repository have permissions that the connector can return.
	/// </summary>
	[Serializable]
	public class PermissionsCapabilities
	{
		public enum PermissionsSupport
		{
			NoCapabilityForItemPermissions,
			ItemPermissions,
		}

		public PermissionsSupport SupportedForObjects { get; set; }

		public PermissionsSupport SupportedForFolders { get; set; }
	}
}
