using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	[Serializable]
	public class SerializableRepositoryConnectorDeclaration
	{
		public object DisplayName { get; set; }

		public bool Enabled { get; set; }

		public object Declaration { get; set; }

		public SerializableRepositoryConnectorDeclaration(object declaration)
		{
			Declaration = declaration;
		}

	}
}
