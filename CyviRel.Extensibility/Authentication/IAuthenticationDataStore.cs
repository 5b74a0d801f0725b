using System;

namespace CyviRel.Extensibility.Authentication
{
	/// <summary>
	/// Where a session keeps the credentials of its user (implemented by the host).
	/// </summary>
	public interface IAuthenticationDataStore
	{
		/// <summary>
		/// Stores new credentials, e.g. a refreshed token.
		/// </summary>
		void UpdateAuthenticationData(AuthenticationData data, string loginAccount);

		/// <summary>
		/// The stored credentials, for one of the given authentication methods; null if none.
		/// </summary>
		AuthenticationData RetrieveAuthenticationData(AuthenticationInfoCollection plugins);
	}
}
