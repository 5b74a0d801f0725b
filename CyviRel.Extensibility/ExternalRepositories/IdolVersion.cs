using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum IdolVersion
	{
		Idol10_7,
		Idol12_0,
		Idol12_1,
	}
}
