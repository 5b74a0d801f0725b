using System;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class FolderCapabilityFlags
	{
		/// <summary>
		/// True if the view can hold a search (the repository has each object in one place only).
		/// </summary>
		public bool CanHaveSearchInView { get; set; }
	}
}
