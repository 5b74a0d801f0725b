using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// Whether the user may read a file version.
	/// </summary>
	[Serializable]
	public class FileAccessCheckResponse : Response<ObjectFileVersionIdentity, object>
	{
		public FileAccessCheckResponse(ObjectFileVersionIdentity requestedIdentity, bool readAccessAllowed) : base(requestedIdentity, (object)readAccessAllowed)
		{
			this.ReadAccessAllowed = readAccessAllowed;
		}

		public FileAccessCheckResponse(ObjectFileVersionIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}

		public bool ReadAccessAllowed { get; }

		/// <summary>
		/// The file version, reported as not readable.
		/// </summary>
		public static FileAccessCheckResponse CreateReadDenied(ObjectFileVersionIdentity fileVersion)
		{
			return new FileAccessCheckResponse(fileVersion, false);
		}
	}
}
