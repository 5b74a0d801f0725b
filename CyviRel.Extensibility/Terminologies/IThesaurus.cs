using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Terminologies
{
	public interface IThesaurus
	{
	}
}
