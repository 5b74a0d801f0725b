using System;

namespace CyviRel.Internal.ComInterface
{
	/// <summary>
	/// Marks a method that belongs to the class's COM interface.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public class ComInterfaceMember : Attribute
	{
	}
}
