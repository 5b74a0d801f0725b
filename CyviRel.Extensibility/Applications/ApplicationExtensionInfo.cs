using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	[Serializable]
	public class ApplicationExtensionInfo
	{
	}
}
