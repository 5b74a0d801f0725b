using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	public interface IAuthenticationDataStore
	{
	}
}
