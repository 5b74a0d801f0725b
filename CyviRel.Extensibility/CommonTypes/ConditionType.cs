using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// How a value list item's name is matched against a searched text.
	/// </summary>
	public enum ConditionType
	{
		ConditionTypeEqual,
		StartsWithAtWordBoundary,
	}
}
