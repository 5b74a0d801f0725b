using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version with its files, as the server lists it.
	/// </summary>
	[Serializable]
	public class ObjectVersionEx : ObjectVersion
	{
		public ObjectFileCollection Files { get; set; } = new ObjectFileCollection();
	}
}
