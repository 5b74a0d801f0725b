using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.IntelligenceServices
{
	public interface IIntelligenceService
	{
	}
}
