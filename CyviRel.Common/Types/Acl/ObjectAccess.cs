using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types.Acl
{
	public enum ObjectAccess
	{
		Delete,
		Edit,
		NoAccess,
		None,
		Read,
	}
}
