using System;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// The configuration of an external object type connection.
	/// </summary>
	[Serializable]
	public class ExternalObjectTypeDeclaration
	{
		public string DisplayName { get; set; }

		public bool Enabled { get; set; } = true;
	}
}
