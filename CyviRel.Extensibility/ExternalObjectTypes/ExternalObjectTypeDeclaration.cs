using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	[Serializable]
	public class ExternalObjectTypeDeclaration
	{
		public object Enabled { get; set; }

	}
}
