using System;
using CyviRel.Extensibility.Authentication;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The session information that the host hands to a connection, with the vault user that the session is for.
	/// </summary>
	[Serializable]
	public class HostRepositorySessionInformation : RepositorySessionInformation
	{
		public HostRepositorySessionInformation(AuthenticationData authenticationData, AuthenticationReason authenticationReason, IAuthenticationDataStore authenticationDataStore, HostCyviRelUserInfo callContextUser)
			: base(authenticationData, authenticationReason, authenticationDataStore)
		{
			this.CallContextUser = callContextUser;
		}

		public HostCyviRelUserInfo CallContextUser { get; }
	}
}
