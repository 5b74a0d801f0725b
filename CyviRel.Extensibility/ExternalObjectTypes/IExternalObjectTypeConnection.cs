using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	public interface IExternalObjectTypeConnection
	{
	}
}
