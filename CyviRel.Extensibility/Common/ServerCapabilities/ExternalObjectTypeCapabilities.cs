using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Common.ServerCapabilities
{
	[Serializable]
	public class ExternalObjectTypeCapabilities
	{
		public virtual bool HostSupportsSomething { get; }
	}
}
