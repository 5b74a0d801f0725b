using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types.Acl
{
	[Serializable]
	public class AccessControlEntryCollection : List<AccessControlEntry>
	{
	}
}
