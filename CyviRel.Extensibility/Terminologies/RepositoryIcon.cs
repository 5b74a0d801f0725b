using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Terminologies
{
	[Serializable]
	public class RepositoryIcon
	{
	}
}
