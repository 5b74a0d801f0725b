using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// What a connection tells the host about its repository.
	/// </summary>
	[Serializable]
	public class ConnectionInfo
	{
		public ConnectionInfo(string rootFolderId, string iconId)
		{
			this.RootFolderId = rootFolderId;
			this.IconId = iconId;
		}

		public string RootFolderId { get; set; }

		public string IconId { get; set; }

		public FilteringCapabilities FilteringCapabilities { get; set; }

		public MultipleLocationCapabilities MultipleLocationCapabilities { get; set; }

		public PermissionsCapabilities PermissionsCapabilities { get; set; } = new PermissionsCapabilities();

		public AccountCapabilities AccountCapabilities { get; set; } = new AccountCapabilities();

		public FolderCrawlerOptions FolderCrawlerOptions { get; set; } = new FolderCrawlerOptions();
	}

	/// <summary>
	/// What the accounts of the repository can do.
	/// </summary>
	[Serializable]
	public class AccountCapabilities
	{
		/// <summary>
		/// True if any account can read the permissions of all items, so no account of its own is needed for them.
		/// </summary>
		public bool AnyAccountCanFetchAllPermissions { get; set; }
	}
}
