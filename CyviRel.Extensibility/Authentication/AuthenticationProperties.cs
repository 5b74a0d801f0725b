using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	[Serializable]
	public class AuthenticationProperties
	{
	}
}
