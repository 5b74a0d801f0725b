using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class DebugOptionsDeclaration
	{
		public bool FastFolderCrawlerRefresh { get; set; }

	}
}
