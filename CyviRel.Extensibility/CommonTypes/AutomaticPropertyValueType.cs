using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum AutomaticPropertyValueType
	{
		AutomaticPropertyValueType_None,
		NotAutomatic,
	}
}
