using System;
using CyviRel.Common.Types.Acl;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The permissions of an object: its access control entries, as the server builds them from the entries a connector maps.
	/// </summary>
	[Serializable]
	public class AccessControlList
	{
		public AccessControlEntryCollection Entries { get; set; } = new AccessControlEntryCollection();
	}
}
