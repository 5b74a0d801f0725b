using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A file of an object version in the repository.
	/// </summary>
	[Serializable]
	public class ObjectFileInfo
	{
		public FileVersionIdentity Identity { get; set; }

		public string Name { get; set; }

		public long Size { get; set; }

		public FileSizePrecision SizePrecision { get; set; }

		public DateTime? CreatedAt { get; set; }

		public DateTime? ModifiedAt { get; set; }

		/// <summary>
		/// True if the content may change without a new version.
		/// </summary>
		public bool ContentIsVolatile { get; set; }
	}
}
