using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The host's request for the data of repository user groups.
	/// </summary>
	[Serializable]
	public class HostUserGroupDataRequest
	{
		public HostUserGroupDataRequest(RepositoryConnectorDeclaration target)
		{
			this.Target = target;
		}

		public RepositoryConnectorDeclaration Target { get; }

		public RequestPart UserGroupInfo { get; } = new RequestPart();

		public RequestPart UserGroupMembers { get; } = new RequestPart();

		public RequestPart AssociationProperties { get; } = new RequestPart();

		public HostUserGroupDataRequest SetUserGroupInfoRequest(RequestPartUsage usage)
		{
			this.UserGroupInfo.Usage = usage;
			return this;
		}

		public HostUserGroupDataRequest SetUserGroupMembersRequest(RequestPartUsage usage)
		{
			this.UserGroupMembers.Usage = usage;
			return this;
		}

		public HostUserGroupDataRequest SetAssociationProperties(RequestPartUsage usage)
		{
			this.AssociationProperties.Usage = usage;
			return this;
		}
	}
}
