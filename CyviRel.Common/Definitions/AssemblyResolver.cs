using System;
using System.Collections.Generic;

namespace CyviRel.Common.Definitions
{
	[Serializable]
	public class AssemblyResolver
	{
	}
}
