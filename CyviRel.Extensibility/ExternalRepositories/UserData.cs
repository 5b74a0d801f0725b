using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A user of the repository, with the parts that the request asked for.
	/// </summary>
	[Serializable]
	public class UserData
	{
		public UserData(UserIdentity identity)
		{
			this.Identity = identity;
		}

		public UserIdentity Identity { get; }

		public UserInfo UserInfo { get; set; }

		public UserMemberships Memberships { get; set; }

		public SubjectAssociationPropertyCollection AssociationProperties { get; set; }
	}

	[Serializable]
	public class UserInfo
	{
		public string UserName { get; set; }
	}

	/// <summary>
	/// The groups that a user belongs to.
	/// </summary>
	[Serializable]
	public class UserMemberships
	{
		public List<Subject> UserGroups { get; set; } = new List<Subject>();
	}

	[Serializable]
	public class UserDataResponse : Response<UserIdentity, UserData>
	{
		public UserDataResponse(UserIdentity requestedIdentity, UserData result) : base(requestedIdentity, result)
		{
		}

		public UserDataResponse(UserIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}
	}
}
