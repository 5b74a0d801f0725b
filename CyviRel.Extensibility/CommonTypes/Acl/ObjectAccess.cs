using System;

namespace CyviRel.Common.Types.Acl
{
	/// <summary>
	/// The access to an object that an operation needs.
	/// </summary>
	public enum ObjectAccess
	{
		NoAccess = 0,
		None = NoAccess,
		Read = 1,
		Edit = 2,
		Delete = 3,
	}
}
