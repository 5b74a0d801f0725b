using System;
using System.Collections.Generic;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// A user group of the repository, with the parts that the request asked for.
	/// </summary>
	[Serializable]
	public class UserGroupData
	{
		public UserGroupData(UserGroupIdentity identity)
		{
			this.Identity = identity;
		}

		public UserGroupIdentity Identity { get; }

		public UserGroupInfo UserGroupInfo { get; set; }

		public UserGroupMembers Members { get; set; }

		public SubjectAssociationPropertyCollection AssociationProperties { get; set; }
	}

	[Serializable]
	public class UserGroupInfo
	{
		public UserGroupIdentity Identity { get; set; }

		public string Name { get; set; }
	}

	[Serializable]
	public class UserGroupMembers
	{
		public List<Subject> Users { get; set; } = new List<Subject>();

		public List<Subject> Groups { get; set; } = new List<Subject>();
	}

	[Serializable]
	public class UserGroupDataResponse : Response<UserGroupIdentity, UserGroupData>
	{
		public UserGroupDataResponse(UserGroupIdentity requestedIdentity, UserGroupData result) : base(requestedIdentity, result)
		{
		}

		public UserGroupDataResponse(UserGroupIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}
	}
}
