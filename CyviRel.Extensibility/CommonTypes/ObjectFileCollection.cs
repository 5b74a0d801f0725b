using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ObjectFileCollection : List<ObjectFile>
	{
	}
}
