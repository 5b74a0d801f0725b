using System;

namespace CyviRel.Internal.ComInterface
{
	/// <summary>
	/// Marks a class that the server's native side reaches through a COM interface of the given name and GUID.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class ComInterface : Attribute
	{
		public string Name { get; set; }

		public string Guid { get; set; }
	}
}
