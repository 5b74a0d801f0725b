using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ObjectTypeDeclaration
	{
		public string ExternalType { get; set; }

		public System.Collections.Generic.IEnumerable<CyviRel.Extensibility.ExternalRepositories.ObjectFilteringOption> FilteringOptions { get; set; }

		public object ObjectTypeId { get; set; }

		public object Properties { get; set; }

	}
}
