using System;
using System.Collections.Generic;
using CyviRel.Common.Types;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ExternalQuickIndexingObjectCollection : List<ExternalQuickIndexingObject>
	{
	}
}
