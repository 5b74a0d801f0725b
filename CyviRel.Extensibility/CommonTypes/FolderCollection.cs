using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A path of folders.
	/// </summary>
	[Serializable]
	public class FolderCollection : List<Folder>
	{
	}
}
