using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A reference to an item (in a lookup property value), with the version it refers to.
	/// </summary>
	[Serializable]
	public class Lookup : ItemInfo
	{
		public Lookup()
		{
		}

		public Lookup(ItemInfo item, ObjVerVersion version)
		{
			this.ObjID = item.ObjID;
			this.Name = item.Name;
			this.IconID = item.IconID;
			this.ItemFlags = item.ItemFlags;
			this.Version = version;
		}

		public ObjVerVersion Version { get; set; }
	}
}
