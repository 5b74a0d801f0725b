using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Terminologies
{
	public enum TermMode
	{
		PropertyValue,
		Value,
	}
}
