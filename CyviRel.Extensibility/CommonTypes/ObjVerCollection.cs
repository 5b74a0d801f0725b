using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ObjVerCollection : List<ObjVer>
	{
		public ObjVerCollection()
		{
		}

		public ObjVerCollection(IEnumerable<ObjVer> objVers) : base(objVers)
		{
		}
	}
}
