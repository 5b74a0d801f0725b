using System;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	[DataContract]
	public class UserGroupIdentity : Identity
	{
		public UserGroupIdentity(string repositorySubjectId) : base(repositorySubjectId)
		{
		}
	}
}
