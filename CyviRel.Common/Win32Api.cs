using System;
using System.Collections.Generic;

namespace CyviRel.Common
{
	public static class Win32Api
	{
	}
}
