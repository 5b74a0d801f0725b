using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The configuration of a repository connection: how its objects map to the vault, and how the host treats it.
	/// </summary>
	[Serializable]
	public class RepositoryConnectorDeclaration
	{
		public string DisplayName { get; set; }

		public bool Enabled { get; set; } = true;

		public ExtensionAuthenticationMode AuthenticationMode { get; set; }

		/// <summary>
		/// True if credentials that the repository refuses are removed.
		/// </summary>
		public bool RemoveInvalidCredentials { get; set; }

		/// <summary>
		/// True if texts longer than the vault allows are cut instead of refused.
		/// </summary>
		public bool TruncateTooLongTexts { get; set; }

		public List<ObjectTypeDeclaration> ObjectTypes { get; set; } = new List<ObjectTypeDeclaration>();

		public AclOptions AclOptions { get; set; } = new AclOptions();

		public AssociationOptions AssociationOptions { get; set; } = new AssociationOptions();

		public SearchIndexOptions SearchIndexOptions { get; set; }

		public DebugOptionsDeclaration DebugOptions { get; set; } = new DebugOptionsDeclaration();
	}

	/// <summary>
	/// How the permissions of the repository become the permissions of the vault.
	/// </summary>
	[Serializable]
	public class AclOptions
	{
		/// <summary>
		/// True if the repository's permissions are enforced on objects.
		/// </summary>
		public bool EnforceAcls { get; set; }

		public bool EnforceAclsForFolderContents { get; set; }

		public NamedAclUsage NamedAclUsage { get; set; }

		/// <summary>
		/// The named access control list of the vault that the usage refers to.
		/// </summary>
		public int? NamedAclId { get; set; }
	}

	/// <summary>
	/// How repository users and groups are associated with vault users and groups.
	/// </summary>
	[Serializable]
	public class AssociationOptions
	{
		public bool LoginUserAssociation { get; set; }

		public LoginGroupAssociation LoginGroupAssociation { get; set; }

		/// <summary>
		/// True if the repository's groups are replicated into the vault.
		/// </summary>
		public bool GroupReplication { get; set; }

		public List<AssociationMethod> AssociationMethods { get; set; } = new List<AssociationMethod>();
	}

	/// <summary>
	/// One way of associating repository users with vault users.
	/// </summary>
	[Serializable]
	public class AssociationMethod
	{
		public string Name { get; set; }

		public bool Enabled { get; set; }
	}

	/// <summary>
	/// Options for diagnosing a connection.
	/// </summary>
	[Serializable]
	public class DebugOptionsDeclaration
	{
		public LoggingOptions LoggingOptions { get; set; } = new LoggingOptions();

		public ResponsivenessCheckOptions ResponsivenessCheck { get; set; } = new ResponsivenessCheckOptions();

		public bool TreatAllErrorsAsGeneric { get; set; }

		public bool ReportMissingPermissionsWhenRetrievingFolderContents { get; set; }

		public bool ShowErrorsInsteadOfIncompleteMetadata { get; set; }

		public bool FastFolderCrawlerRefresh { get; set; }

		/// <summary>
		/// True if the host logs the files that it downloads and uploads.
		/// </summary>
		public bool TrackFiles { get; set; }
	}
}
