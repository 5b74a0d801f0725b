using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;

namespace CyviRel.Extensibility.ObjectIndexer
{
	/// <summary>
	/// A plug-in service that offers object indexers (auxiliary indexes of vault objects).
	/// </summary>
	public interface IObjectIndexerService : IService
	{
		IEnumerable<IObjectIndexer> ObjectIndexers { get; }
	}
}
