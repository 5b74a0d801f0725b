using System;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// Which parts of a folder's data a caller needs.
	/// </summary>
	[Serializable]
	public class FolderDataRequestFlags
	{
		public bool FolderInfoRequested { get; set; }

		public bool LocationRequested { get; set; }
	}
}
