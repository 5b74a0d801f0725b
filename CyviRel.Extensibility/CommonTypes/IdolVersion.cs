using System;

namespace CyviRel.Common.Types
{
	public enum IdolVersion
	{
		Idol10_7,
		Idol12_0,
		Idol12_1,
	}
}
