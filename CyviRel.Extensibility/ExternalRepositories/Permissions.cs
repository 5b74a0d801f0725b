using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// What a repository user or group may do with an item. A right that is not set is not defined.
	/// </summary>
	[Serializable]
	public class Permissions
	{
		public Subject Subject { get; set; }

		public PermissionType? Read { get; set; }
	}

	/// <summary>
	/// The permissions of a user or group on an object.
	/// </summary>
	[Serializable]
	public class ObjectPermissions : Permissions
	{
		public PermissionType? Edit { get; set; }

		public PermissionType? Delete { get; set; }

		public PermissionType? ChangePermissions { get; set; }
	}
}
