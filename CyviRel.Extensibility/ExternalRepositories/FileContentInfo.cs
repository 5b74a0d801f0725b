using System;
using System.IO;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A file's content stream, with the version of the object that the file belongs to.
	/// </summary>
	[Serializable]
	public class FileContentInfo
	{
		public Stream Content { get; set; }

		public long Size { get; set; }

		public bool CanSeek { get; set; }

		public ObjectVersionInfo ObjectVersion { get; set; }
	}
}
