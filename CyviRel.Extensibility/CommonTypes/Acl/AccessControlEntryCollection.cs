using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types.Acl
{
	[Serializable]
	public class AccessControlEntryCollection : List<AccessControlEntry>
	{
		/// <summary>
		/// A collection with no entries.
		/// </summary>
		public static AccessControlEntryCollection Empty => new AccessControlEntryCollection();
	}
}
