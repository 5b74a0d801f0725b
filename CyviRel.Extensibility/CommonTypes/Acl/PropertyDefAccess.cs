using System;

namespace CyviRel.Common.Types.Acl
{
	public enum PropertyDefAccess
	{
		Read = 0,
		Edit = 1,
	}
}
