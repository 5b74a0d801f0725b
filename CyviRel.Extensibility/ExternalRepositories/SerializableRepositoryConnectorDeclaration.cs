using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A copy of a connection's declaration that travels by value (over GroundLink).
	/// </summary>
	[Serializable]
	public class SerializableRepositoryConnectorDeclaration : RepositoryConnectorDeclaration
	{
		public SerializableRepositoryConnectorDeclaration()
		{
		}

		public SerializableRepositoryConnectorDeclaration(RepositoryConnectorDeclaration declaration)
		{
			if (declaration == null)
				return;
			this.DisplayName = declaration.DisplayName;
			this.Enabled = declaration.Enabled;
			this.AuthenticationMode = declaration.AuthenticationMode;
			this.RemoveInvalidCredentials = declaration.RemoveInvalidCredentials;
			this.TruncateTooLongTexts = declaration.TruncateTooLongTexts;
			this.ObjectTypes = new List<ObjectTypeDeclaration>(declaration.ObjectTypes ?? new List<ObjectTypeDeclaration>());
			this.AclOptions = declaration.AclOptions;
			this.AssociationOptions = declaration.AssociationOptions;
			this.SearchIndexOptions = declaration.SearchIndexOptions;
			this.DebugOptions = declaration.DebugOptions;
		}
	}
}
