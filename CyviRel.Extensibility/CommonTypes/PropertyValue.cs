using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A value of a property definition.
	/// </summary>
	[Serializable]
	public class PropertyValue
	{
		/// <summary>
		/// Equality of property values by property definition only (a set holds one value per property).
		/// </summary>
		public static IEqualityComparer<PropertyValue> PropertyDefEqualityComparer { get; } = new PropertyDefComparer();

		public PropertyValue()
		{
		}

		public PropertyValue(int propertyDef, TypedValue value)
		{
			this.PropertyDef = propertyDef;
			this.Value = value;
		}

		public int PropertyDef { get; set; }

		public TypedValue Value { get; set; } = new TypedValue();

		private class PropertyDefComparer : IEqualityComparer<PropertyValue>
		{
			public bool Equals(PropertyValue x, PropertyValue y)
			{
				return x?.PropertyDef == y?.PropertyDef;
			}

			public int GetHashCode(PropertyValue obj)
			{
				return obj.PropertyDef;
			}
		}
	}
}
