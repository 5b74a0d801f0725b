using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ItemSearchParameters
	{
		public object PropertyDefinitionId { get; set; }

		public object SearchString { get; set; }

		public object ID { get; set; }

		public CyviRel.Extensibility.ExternalRepositories.ConditionType StartsWithAtWordBoundary { get; set; }

		public string DisplayValue { get; set; }

		public int MaxResultCount { get; set; }

		public ItemSearchParameters(object iD, CyviRel.Extensibility.ExternalRepositories.ConditionType startsWithAtWordBoundary, string displayValue, int maxResultCount)
		{
			ID = iD;
			StartsWithAtWordBoundary = startsWithAtWordBoundary;
			DisplayValue = displayValue;
			MaxResultCount = maxResultCount;
		}

	}
}
