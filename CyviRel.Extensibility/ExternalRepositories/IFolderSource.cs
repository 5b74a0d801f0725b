using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A session that lists folders and their contents.
	/// </summary>
	public interface IFolderSource
	{
		IEnumerable<FolderDataResponse> GetFolderData(IReadOnlyList<FolderIdentity> folders, HostFolderDataRequest request);

		FolderContents GetFolderContents(FolderIdentity folder, HostFolderContentsRequest contentsRequest, HostObjectVersionDataRequest objectDataRequest, HostFolderDataRequest folderDataRequest);

		/// <summary>
		/// The locations (paths from the root) of the folders.
		/// </summary>
		IEnumerable<Location> GetFoldersAsLocations(List<FolderIdentity> folders);
	}
}
