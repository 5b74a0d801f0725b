using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	[Serializable]
	public class FolderInExternalRepository
	{
	}
}
