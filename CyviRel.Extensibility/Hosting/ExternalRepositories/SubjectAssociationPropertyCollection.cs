using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class SubjectAssociationPropertyCollection : List<SubjectAssociationProperty>
	{
	}
}
