using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	[Serializable]
	public class FolderInExternalRepository
	{
		public object FolderId { get; set; }

		public object RepositoryConnectionId { get; set; }

	}
}
