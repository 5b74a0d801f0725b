using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	[Serializable]
	public class SerializableExternalObjectTypeDeclaration
	{
		public object DisplayName { get; set; }

		public object Declaration { get; set; }

		public SerializableExternalObjectTypeDeclaration(object declaration)
		{
			Declaration = declaration;
		}

	}
}
