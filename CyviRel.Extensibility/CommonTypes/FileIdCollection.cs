using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class FileIdCollection : List<FileID>
	{
		public FileIdCollection()
		{
		}

		public FileIdCollection(IEnumerable<FileID> fileIds) : base(fileIds)
		{
		}
	}
}
