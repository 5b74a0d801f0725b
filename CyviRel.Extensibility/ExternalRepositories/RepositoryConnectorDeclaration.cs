using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class RepositoryConnectorDeclaration
	{
		public CyviRel.Extensibility.ExternalRepositories.ExtensionAuthenticationMode AuthenticationMode { get; set; }

		public object AclOptions { get; set; }

		public object AssociationOptions { get; set; }

		public object DebugOptions { get; set; }

		public string DisplayName { get; set; }

		public object ObjectTypes { get; set; }

		public bool RemoveInvalidCredentials { get; set; }

		public CyviRel.Extensibility.ExternalRepositories.SearchIndexOptions SearchIndexOptions { get; set; }

		public bool TruncateTooLongTexts { get; set; }

	}
}
