using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An item (object or value list item) with its name and state.
	/// </summary>
	[Serializable]
	public class ItemInfo
	{
		public ObjID ObjID { get; set; } = new ObjID();

		public string Name { get; set; }

		public string IconID { get; set; }

		public ItemFlags ItemFlags { get; set; } = new ItemFlags();
	}
}
