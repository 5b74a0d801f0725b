using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.Common
{
	public static class HostExceptionHelper
	{
	}
}
