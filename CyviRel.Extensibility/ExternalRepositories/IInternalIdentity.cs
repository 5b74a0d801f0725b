using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public interface IInternalIdentity<T>
	{
		int InternalIdentity { get; }

	}
}
