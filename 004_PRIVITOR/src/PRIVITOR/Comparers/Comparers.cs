using System;
using System.Collections;
using System.Collections.Generic;
using MFilesAPI;

namespace PRIVITOR.Comparers
{
    /// <summary>
    /// Orders object versions by title, as the listings show them.
    /// </summary>
    public class ObjectComparer : IComparer, IComparer<ObjectVersion>
    {
        public int Compare(ObjectVersion x, ObjectVersion y)
        {
            return string.Compare(x.Title, y.Title, StringComparison.CurrentCultureIgnoreCase);
        }

        public int Compare(object x, object y)
        {
            return Compare((ObjectVersion)x, (ObjectVersion)y);
        }
    }

    /// <summary>
    /// Orders the properties of objects by the value of one property: numbers and dates by value, other values by text.
    /// </summary>
    public class PropertyValuesComparer : IComparer<PropertyValues>
    {
        private readonly int propertyDef;

        public PropertyValuesComparer(int propertyDef)
        {
            this.propertyDef = propertyDef;
        }

        public int Compare(PropertyValues x, PropertyValues y)
        {
            var a = Value(x);
            var b = Value(y);
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (a.Value is IComparable comparable && a.Value.GetType() == b.Value?.GetType() && !(a.Value is string))
                return comparable.CompareTo(b.Value);
            return string.Compare(a.DisplayValue, b.DisplayValue, StringComparison.CurrentCultureIgnoreCase);
        }

        private TypedValue Value(PropertyValues values)
        {
            int index = values.IndexOf(propertyDef);
            return index == -1 || values[index].TypedValue.IsNULL() ? null : values[index].TypedValue;
        }
    }
}
