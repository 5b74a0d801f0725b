using System;

namespace CyviRel.Extensibility.Terminologies
{
	/// <summary>
	/// What a term is mapped to: the items of a value list, or the values of a property.
	/// </summary>
	public enum TermMode
	{
		Value,
		PropertyValue,
	}
}
