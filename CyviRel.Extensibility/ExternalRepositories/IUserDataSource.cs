using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A session that returns the repository's users and groups.
	/// </summary>
	public interface IUserDataSource
	{
		IEnumerable<UserDataResponse> GetUserData(UserIdentity[] users, HostUserDataRequest request);

		IEnumerable<UserGroupDataResponse> GetUserGroupData(UserGroupIdentity[] groups, HostUserGroupDataRequest request);

		IEnumerable<UserGroupData> GetAllUserGroupData(HostUserGroupDataRequest request);
	}
}
