using System;
using System.Collections.Generic;

namespace CyviRel.Common
{
	public static class Ensure
	{
	}
}
