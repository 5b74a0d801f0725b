using System;

namespace BriviNor.Structs
{
	/// <summary>
	/// Effective Permissions represents the permissions that a user or their tokens
	/// (groups) have on an object.  
	/// </summary>
	[Serializable]
	public class EffectivePermissions
	{
		/// <summary>
		/// Read permission on the object
		/// </summary>
		public bool Read;
		/// <summary>
		/// Edit permission on the object
		/// </summary>
		public bool Edit;
		/// <summary>
		/// Delete permissions on the object
		/// </summary>
		public bool Delete;
		/// <summary>
		/// ChangePermissions permissions on the object
		/// </summary>
		public bool ChangePermissions;
		/// <summary>
		/// EffectivePermission permissions on the object
		/// </summary>
		public bool EffectivePermission;
		/// <summary>
		/// The ObjVer of the object.
		/// </summary>
		public ObjVer ObjVer;
	}
}
