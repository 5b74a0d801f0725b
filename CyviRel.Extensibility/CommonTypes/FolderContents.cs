using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The contents of a folder of an external repository, as the server shows them.
	/// </summary>
	[Serializable]
	public class FolderContents
	{
		public ExternalViewCollection ExternalViewFolders { get; set; } = new ExternalViewCollection();

		public List<SearchResultsItem> Objects { get; set; } = new List<SearchResultsItem>();
	}
}
