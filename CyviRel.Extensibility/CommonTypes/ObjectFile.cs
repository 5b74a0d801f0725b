using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A file of an object version, as the server lists it.
	/// </summary>
	[Serializable]
	public class ObjectFile
	{
		public ObjectFile(string name, FileVer fileVersion, long size, FileSizePrecision sizePrecision,
			DateTime creationTime, DateTime accessTime, DateTime lastWriteTime, DateTime changeTime, bool contentIsVolatile)
		{
			this.Name = name;
			this.Title = System.IO.Path.GetFileNameWithoutExtension(name ?? "");
			this.Extension = System.IO.Path.GetExtension(name ?? "").TrimStart('.');
			this.FileVersion = fileVersion;
			this.Size = size;
			this.SizePrecision = sizePrecision;
			this.CreationTime = creationTime;
			this.AccessTime = accessTime;
			this.LastWriteTime = lastWriteTime;
			this.ChangeTime = changeTime;
			this.ContentIsVolatile = contentIsVolatile;
		}

		public string Name { get; }

		/// <summary>
		/// The name without the extension.
		/// </summary>
		public string Title { get; set; }

		public string Extension { get; set; }

		public FileVer FileVersion { get; set; }

		public long Size { get; set; }

		public FileSizePrecision SizePrecision { get; set; }

		public DateTime CreationTime { get; set; }

		public DateTime AccessTime { get; set; }

		public DateTime LastWriteTime { get; set; }

		public DateTime ChangeTime { get; set; }

		public bool ContentIsVolatile { get; set; }
	}
}
