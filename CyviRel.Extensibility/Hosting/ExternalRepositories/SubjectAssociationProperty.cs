using System;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class SubjectAssociationProperty
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}
}
