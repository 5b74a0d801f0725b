using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Applications
{
	public interface IExtensionMethodTarget
	{
	}
}
