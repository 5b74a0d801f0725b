using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Maps an object type of the repository to an object type of the vault, with its properties.
	/// </summary>
	[Serializable]
	public class ObjectTypeDeclaration
	{
		public string ExternalType { get; set; }

		/// <summary>
		/// The vault's object type; null leaves the type unmapped.
		/// </summary>
		public int? ObjectTypeId { get; set; }

		public List<PropertyDeclaration> Properties { get; set; } = new List<PropertyDeclaration>();

		public List<ObjectFilteringOption> FilteringOptions { get; set; } = new List<ObjectFilteringOption>();
	}

	/// <summary>
	/// Maps a property of the repository to a property definition of the vault.
	/// </summary>
	[Serializable]
	public class PropertyDeclaration
	{
		public string ExternalProperty { get; set; }

		public int? PropertyDefId { get; set; }
	}

	/// <summary>
	/// Hides the objects whose files have the extension.
	/// </summary>
	[Serializable]
	public class ObjectFilteringOption
	{
		public string Extension { get; set; }
	}
}
