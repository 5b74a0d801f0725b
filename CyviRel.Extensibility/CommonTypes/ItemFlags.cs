using System;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ItemFlags
	{
		public bool IsNormal { get; set; }

		public bool IsDeleted { get; set; }

		public bool IsView { get; set; }

		public bool HasExternalData { get; set; }
	}
}
