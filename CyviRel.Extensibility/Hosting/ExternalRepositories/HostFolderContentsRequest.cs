using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The host's request for the contents of a folder.
	/// </summary>
	[Serializable]
	public class HostFolderContentsRequest
	{
		public HostFolderContentsRequest(RepositoryConnectorDeclaration target)
		{
			this.Target = target;
		}

		public RepositoryConnectorDeclaration Target { get; }

		/// <summary>
		/// The most items to return; 0 means no limit.
		/// </summary>
		public int ResultLimit { get; private set; }

		public HostFolderContentsRequest SetResultLimit(int limit)
		{
			this.ResultLimit = limit;
			return this;
		}
	}
}
