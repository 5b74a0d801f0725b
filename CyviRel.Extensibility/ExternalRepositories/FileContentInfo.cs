using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class FileContentInfo
	{
		public bool CanSeek { get; set; }

		public System.IO.Stream Content { get; set; }

		public object ObjectVersion { get; set; }

		public long Size { get; set; }

	}
}
