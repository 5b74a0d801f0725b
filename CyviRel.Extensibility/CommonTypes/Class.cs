using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A class of the vault, with the object type it belongs to.
	/// </summary>
	[Serializable]
	public class Class
	{
		public int ID { get; set; }

		public int ObjectType { get; set; }
	}
}
