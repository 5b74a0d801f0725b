using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	/// <summary>
	/// Credentials for a repository: the authentication method (provider) and its values.
	/// </summary>
	[Serializable]
	public class AuthenticationData
	{
		public AuthenticationData(string authenticationProvider, AuthenticationProperties properties)
		{
			this.AuthenticationProvider = authenticationProvider;
			this.Properties = properties ?? new AuthenticationProperties(null);
		}

		public string AuthenticationProvider { get; }

		public AuthenticationProperties Properties { get; }

		public IEnumerable<KeyValuePair<string, string>> Data => this.Properties.Properties;
	}
}
