using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A session in an external repository. A session offers its other capabilities
	/// (<see cref="IFolderSource"/>, <see cref="IObjectSource"/>, <see cref="IObjectController"/>, <see cref="IUserDataSource"/>, <see cref="IIconProvider"/>) by implementing them.
	/// </summary>
	public interface IRepositorySession
	{
		/// <summary>
		/// Checks that the session still works.
		/// </summary>
		void Ping();

		UserData GetCurrentUserData(HostUserDataRequest request);

		FileContent DownloadFile(ObjectIdentity objectIdentity, FileVersionIdentity fileVersionIdentity, RequestPart objectVersionInfoRequest);

		IEnumerable<FileAccessCheckResponse> GetFileReadAccessForUser(List<ObjectFileVersionIdentity> fileVersions);

		IEnumerable<VersionVisibilityCheckResponse> GetVersionVisibilityToUser(List<ObjectVersionIdentity> objectVersions);
	}
}
