using System;

namespace CyviRel.Internal.ComInterface
{
	/// <summary>
	/// Describes how the native side passes a parameter of a COM interface member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class ComInterfaceParameter : Attribute
	{
		public string CliTypeName { get; set; }

		public bool IsArray { get; set; }

		/// <summary>
		/// The native expression that converts the value to the managed type.
		/// </summary>
		public string CliToManagedMethod { get; set; }
	}
}
