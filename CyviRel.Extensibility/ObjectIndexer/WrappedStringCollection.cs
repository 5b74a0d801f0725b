using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	[Serializable]
	public class WrappedStringCollection : List<string>
	{
		public object IgnoredFileExtensions { get; set; }

		public WrappedStringCollection(object ignoredFileExtensions)
		{
			IgnoredFileExtensions = ignoredFileExtensions;
		}

	}
}
