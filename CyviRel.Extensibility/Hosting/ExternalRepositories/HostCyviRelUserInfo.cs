using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The vault user on whose behalf the host calls a connection.
	/// </summary>
	[Serializable]
	public class HostCyviRelUserInfo
	{
		public HostCyviRelUserInfo(CyviRelUserType userType, int userID)
		{
			this.UserType = userType;
			this.UserID = userID;
		}

		public CyviRelUserType UserType { get; }

		public int UserID { get; }
	}
}
