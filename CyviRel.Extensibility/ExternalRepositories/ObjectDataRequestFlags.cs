using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ObjectDataRequestFlags
	{
		public bool AclRequested { get; set; }

		public bool ObjectInfoRequested { get; set; }

		public bool PropertyValuesRequested { get; set; }

	}
}
