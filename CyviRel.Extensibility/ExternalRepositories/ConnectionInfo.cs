using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ConnectionInfo
	{
		public string IconId { get; set; }

		public string RootFolderId { get; set; }

		public object AccountCapabilities { get; set; }

		public CyviRel.Extensibility.ExternalRepositories.FilteringCapabilities FilteringCapabilities { get; set; }

		public object FolderCrawlerOptions { get; set; }

		public int MultipleLocationCapabilities { get; set; }

		public CyviRel.Extensibility.Authentication.PermissionsCapabilities PermissionsCapabilities { get; set; }

		public string Empty { get; set; }

		public string Empty2 { get; set; }

		public ConnectionInfo(string empty, string empty2)
		{
			Empty = empty;
			Empty2 = empty2;
		}

	}
}
