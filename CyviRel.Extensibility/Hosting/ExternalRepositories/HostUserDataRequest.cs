using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The host's request for the data of repository users.
	/// </summary>
	[Serializable]
	public class HostUserDataRequest
	{
		public RequestPart UserInfo { get; } = new RequestPart();

		public RequestPart GroupMemberships { get; } = new RequestPart();

		public RequestPart AssociationProperties { get; } = new RequestPart();

		public HostUserDataRequest SetUserInfo(RequestPartUsage usage)
		{
			this.UserInfo.Usage = usage;
			return this;
		}

		public HostUserDataRequest SetGroupMemberships(RequestPartUsage usage)
		{
			this.GroupMemberships.Usage = usage;
			return this;
		}

		public HostUserDataRequest SetAssociationProperties(RequestPartUsage usage)
		{
			this.AssociationProperties.Usage = usage;
			return this;
		}
	}
}
