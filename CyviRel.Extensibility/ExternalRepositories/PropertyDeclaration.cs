using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class PropertyDeclaration
	{
		public string ExternalProperty { get; set; }

		public object PropertyDefId { get; set; }

	}
}
