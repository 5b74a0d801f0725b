using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum AutomaticPropertyValueType
	{
		NotAutomatic,
		AutomaticPropertyValueType_None = NotAutomatic,
	}
}
