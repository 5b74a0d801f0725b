using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	public interface IObjectIndexer
	{
	}
}
