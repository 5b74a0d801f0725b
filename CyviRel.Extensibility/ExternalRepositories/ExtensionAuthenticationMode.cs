using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whose credentials a connection uses.
	/// </summary>
	public enum ExtensionAuthenticationMode
	{
		/// <summary>No credentials.</summary>
		Anonymous,

		/// <summary>One shared account for all users.</summary>
		Common,

		/// <summary>Each user signs in with an account of their own.</summary>
		UserSpecific,

		/// <summary>Each user must sign in; no shared account.</summary>
		RequiredAndEnabled,

		/// <summary>Each user must sign in; a shared account is used for background work.</summary>
		RequiredButCommonAlsoEnabled,

		/// <summary>The repository's sign-in also signs the user in to the vault.</summary>
		AuthenticateLogins,
	}
}
