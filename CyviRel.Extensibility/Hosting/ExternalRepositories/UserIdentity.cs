using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class UserIdentity : Identity
	{
		public UserIdentity(string repositorySubjectId) : base(repositorySubjectId)
		{
		}
	}
}
