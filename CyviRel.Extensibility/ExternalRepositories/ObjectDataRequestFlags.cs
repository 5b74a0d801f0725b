using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Which parts of an object's data a caller needs.
	/// </summary>
	[Serializable]
	public class ObjectDataRequestFlags
	{
		public bool ObjectInfoRequested { get; set; }

		public bool PropertyValuesRequested { get; set; }

		public bool AclRequested { get; set; }
	}
}
