using System;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	[DataContract]
	public class UserIdentity : Identity
	{
		public UserIdentity(string repositorySubjectId) : base(repositorySubjectId)
		{
		}
	}
}
