using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class UserGroupIdentity : Identity
	{
		public UserGroupIdentity(string repositorySubjectId) : base(repositorySubjectId)
		{
		}
	}
}
