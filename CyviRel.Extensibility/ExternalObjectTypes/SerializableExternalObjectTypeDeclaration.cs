using System;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// A copy of a connection's declaration that travels by value (over GroundLink).
	/// </summary>
	[Serializable]
	public class SerializableExternalObjectTypeDeclaration : ExternalObjectTypeDeclaration
	{
		public SerializableExternalObjectTypeDeclaration()
		{
		}

		public SerializableExternalObjectTypeDeclaration(ExternalObjectTypeDeclaration declaration)
		{
			this.DisplayName = declaration?.DisplayName;
			this.Enabled = declaration?.Enabled ?? false;
		}
	}
}
