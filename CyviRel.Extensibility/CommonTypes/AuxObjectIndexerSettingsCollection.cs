using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class AuxObjectIndexerSettingsCollection : List<AuxObjectIndexerSettings>
	{
	}
}
