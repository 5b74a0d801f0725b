using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Whose credentials for an external repository are meant: a user's own, or one of the shared accounts.
	/// Names that stand for the same kind have the same value.
	/// </summary>
	public enum ExtensionAuthenticationSpecialUserType
	{
		/// <summary>The user's own credentials.</summary>
		None = 0,
		SpecialUserTypeNone = None,
		Normal = None,
		User = None,
		NamedUser = None,

		/// <summary>The account shared by all users.</summary>
		CommonUser = 1,
		SpecialUserTypeShared = CommonUser,

		/// <summary>The account of the search indexer (background work).</summary>
		IndexerUser = 2,
		Indexer = IndexerUser,
		Background = IndexerUser,

		/// <summary>The account that reads permissions.</summary>
		PermissionsUser = 3,
		PullPermission = PermissionsUser,
		Permissions = PermissionsUser,

		/// <summary>The one account of a single-user connection.</summary>
		SingleUser = 4,

		CurrentLoggedOnWindowsUser = 5,
		AutomaticRecovery = 6,
		ManuallyStartedRecoveryInUnknownContext = 7,
		LoggedInUser = 8,
		AllAuthenticatedUsersExceptExtensionUser = 9,
		Guest = 10,
	}

	public static class ExtensionAuthenticationSpecialUserTypeExtensions
	{
		/// <summary>
		/// True for the shared accounts (common, indexer, permissions, single user).
		/// </summary>
		public static bool IsSpecialUser(this ExtensionAuthenticationSpecialUserType type)
		{
			return type >= ExtensionAuthenticationSpecialUserType.CommonUser && type <= ExtensionAuthenticationSpecialUserType.SingleUser;
		}
	}
}
