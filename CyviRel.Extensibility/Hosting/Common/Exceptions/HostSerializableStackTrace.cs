using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.Common.Exceptions
{
	[Serializable]
	public class HostSerializableStackTrace
	{
	}
}
