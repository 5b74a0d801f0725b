using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class FolderDataRequestFlags
	{
		public bool FolderInfoRequested { get; set; }

		public bool LocationRequested { get; set; }

	}
}
