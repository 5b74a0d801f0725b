using System;

namespace CyviRel.Common.Types.Acl
{
	public enum ObjectTypeAccess
	{
		SeeObjects = 0,
		CreateNew = 1,
	}
}
