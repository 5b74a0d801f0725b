using System;
using System.Collections.Generic;

namespace CyviRel.Internal.ComInterface
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ComInterface : Attribute
	{
	}
}
