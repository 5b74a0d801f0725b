using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A search for value list items of a property by name.
	/// </summary>
	[Serializable]
	public class ItemSearchParameters
	{
		public ItemSearchParameters(int propertyDefinitionId, ConditionType condition, string searchString, int maxResultCount)
		{
			this.PropertyDefinitionId = propertyDefinitionId;
			this.Condition = condition;
			this.SearchString = searchString;
			this.MaxResultCount = maxResultCount;
		}

		public int PropertyDefinitionId { get; }

		public ConditionType Condition { get; }

		public string SearchString { get; }

		public int MaxResultCount { get; }
	}
}
