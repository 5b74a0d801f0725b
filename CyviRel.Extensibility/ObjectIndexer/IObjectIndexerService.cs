using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	public interface IObjectIndexerService
	{
		IEnumerable<object> ObjectIndexers { get; }

	}
}
