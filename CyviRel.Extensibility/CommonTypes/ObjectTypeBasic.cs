using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object type of the vault.
	/// </summary>
	[Serializable]
	public class ObjectTypeBasic
	{
		public int ID { get; set; }

		public string Name { get; set; }

		public ObjectTypeFlags ObjectTypeFlags { get; set; } = new ObjectTypeFlags();

		public AccessControlList AccessControlList { get; set; }
	}

	[Serializable]
	public class ObjectTypeFlags
	{
		public bool CanHaveFiles { get; set; }

		public bool AllowAdding { get; set; }
	}
}
