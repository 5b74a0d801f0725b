using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Authentication
{
	/// <summary>
	/// What a connection gets to open a session: the credentials, why the session is opened, and where to keep new credentials.
	/// </summary>
	[Serializable]
	public abstract class RepositorySessionInformation
	{
		protected RepositorySessionInformation(AuthenticationData authenticationData, AuthenticationReason authenticationReason, IAuthenticationDataStore authenticationDataStore)
		{
			this.AuthenticationData = authenticationData;
			this.AuthenticationReason = authenticationReason;
			this.AuthenticationDataStore = authenticationDataStore;
		}

		/// <summary>
		/// The credentials; null for an anonymous session.
		/// </summary>
		public AuthenticationData AuthenticationData { get; }

		public AuthenticationReason AuthenticationReason { get; }

		public IAuthenticationDataStore AuthenticationDataStore { get; }
	}
}
