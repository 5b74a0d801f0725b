using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BriviNor.Structs.Scim
{
    public class ScimFilter
    {
        /// <summary>
        /// Regular expressions to recognize filters (typically "{field} {operator} {value}")
        /// </summary>
        private static Regex filterRegex1 = new Regex(@"^(\S+)\s+(pr)$");
        private static Regex filterRegex2 = new Regex(@"^(\S+)\s+(\w+)\s+""(.*)""$");
        private static Regex filterRegex3 = new Regex(@"^(\S+)\s+(\w+)\s+(\d+)$");
        private static Regex filterRegexA = new Regex(@"^(\S+)\[(.+)\]$");

        /// <summary>
        /// Constructor - Field filtered with string/presence value
        /// </summary>
        /// <param name="field">Field name</param>
        /// <param name="oper">Operator - if null then this is a presence test</param>
        /// <param name="value">String to compare with</param>
        private ScimFilter(string field, string oper, string value)
        {
            this.field = field;
            this.oper = oper;
            this.value = value;
            this.intValue = default(int?);
            this.subFilter = null;
        }

        /// <summary>
        /// Constructor - Field filtered with integer value
        /// </summary>
        /// <param name="field">Field name</param>
        /// <param name="oper">Operator - if null then this is a presence test</param>
        /// <param name="value">String to compare with</param>
        private ScimFilter(string field, string oper, int value)
        {
            this.field = field;
            this.oper = oper;
            this.value = null;
            this.intValue = value;
            this.subFilter = null;
        }

        /// <summary>
        /// Constructor - Field filtered with another sub-filter applied to array members
        /// Currently only does basic filters, if more advanced filtering is needed these
        /// should be folded into GetFilter
        /// </summary>
        /// <param name="field">Field name</param>
        /// <param name="memberFilter">Filter to apply to array members</param>
        private ScimFilter(string field, ScimFilter memberFilter)
        {
            this.field = field;
            this.oper = null;
            this.value = null;
            this.intValue = default(int?);
            this.subFilter = memberFilter;
        }

        /// <summary>
        /// Split out the parts of a "{field} {operator} {value}" filter, and return them in the class
        /// </summary>
        /// <param name="filter">Filter string</param>
        /// <returns>Filter class</returns>
        private static ScimFilter GetSimpleFilter(string filter)
        {
            // Presence test (whether a field is defined) - must come before "simple string"
            Match match = filterRegex1.Match(filter);
            if (match.Success)
                return new ScimFilter(match.Groups[1].Value, match.Groups[2].Value, (string)null);

            // Simple string filter
            match = filterRegex2.Match(filter);
            if (match.Success)
                return new ScimFilter(match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);

            // Integer filter
            match = filterRegex3.Match(filter);
            if (match.Success)
            {
                int val = Convert.ToInt32(match.Groups[3].Value);
                return new ScimFilter(match.Groups[1].Value, match.Groups[2].Value, val);
            }

            // Not a basic filter
            return null;
        }

        /// <summary>
        /// Do we only want a single user?
        /// </summary>
        /// <returns>True for a single user, false if we want many</returns>
        public bool GetOnlySingleUser()
        {
            return field.ToLower() == "username" && oper.ToLower() == "eq";
        }

        /// <summary>
        /// Parse the filter and return the ScimFilter object
        /// </summary>
        /// <param name="filter">Filter string</param>
        /// <returns>Filter class</returns>
        public static ScimFilter GetFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return null;

            // Is this a variation on the simple filter above?
            ScimFilter thisFilter = GetSimpleFilter(filter);
            if (thisFilter != null)
                return thisFilter;

            // Support reasonably basic filters on arrays
            Match match = filterRegexA.Match(filter);
            if (match.Success)
            {
                ScimFilter subFilter = GetSimpleFilter(match.Groups[2].Value);
                if (subFilter != null)
                    return new ScimFilter(match.Groups[1].Value, subFilter);
            }

            // Funny-looking filter
            throw new ArgumentException("Invalid filter received: " + filter);
        }

        /// <summary>
        /// Return the PropVal for a MFilesAPI struct
        /// </summary>
        /// <param name="obj">Object providing the PropVal</param>
        /// <param name="name">Name of the PropVal to find</param>
        /// <returns></returns>
        private static object GetPropValue(object obj, string name)
        {
            // Get public, case-insensitive
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

            // Deal with attributes like "urn:ietf:params:scim:schemas:core:2.0:User.userName"
            foreach (string nm in name.Split('.'))
            {
                if (obj == null) return null;
                var tp = obj.GetType();

                FieldInfo fi = tp.GetField(nm, flags);
                obj = fi == null ? null : fi.GetValue(obj);
            }
            return obj;
        }

        /// <summary>
        /// Compare values of the same type, including strings
        /// </summary>
        /// <param name="o1">First value to compare</param>
        /// <param name="o2">Second value to compare</param>
        /// <returns>1 if o1 > o2, 0 if o1 == o2, -1 if o1 < o2</returns>
        private int Compare(object o1, object o2)
        {
            if (o1.GetType() == typeof(string))
                return string.Compare((string)o1, (string)o2, true);

            if (o1 is IComparable)
                return ((IComparable)o1).CompareTo((IComparable)o2);

            throw new ArgumentException("Value types not comparable");
        }

        /// <summary>
        /// Test whether an object matches the filter
        /// </summary>
        /// <param name="obj">d-file value  to test</param>
        /// <returns>True if the filter matches, false otherwise</returns>
        public bool TestItem(object obj)
        {
            // Deal with filter on array members specially
            if (subFilter != null)
                return TestArray(obj);

            // Get the field values to compare
            object propVal = GetPropValue(obj, field);
            object cmpVal = value ?? (object)intValue; // Null for presence tests

            // No property present...
            if (propVal == null)
                return oper.ToLower() == "ne";

            // Value might be missing even if defined (PRIVITOR-987)
            if (oper.ToLower() == "pr")
                return propVal.GetType() != typeof(string) || !string.IsNullOrEmpty((string)propVal);

            // Attempt to deal with mixed types
            if (!cmpVal.GetType().IsAssignableFrom(propVal.GetType()))
                throw new ArgumentException("Different types");

            // How do we compare parameters
            switch (oper.ToLower())
            {
                case "eq": return propVal.Equals(cmpVal);
                case "ne": return !propVal.Equals(cmpVal);
                case "co": return ((string)propVal).IndexOf((string)cmpVal, StringComparison.InvariantCultureIgnoreCase) >= 0;
                case "sw": return ((string)propVal).StartsWith((string)cmpVal, StringComparison.InvariantCultureIgnoreCase);
                case "ew": return ((string)propVal).EndsWith((string)cmpVal, StringComparison.InvariantCultureIgnoreCase);
                case "gt": return Compare(propVal, cmpVal) > 0;
                case "ge": return Compare(propVal, cmpVal) >= 0;
                case "lt": return Compare(propVal, cmpVal) < 0;
                case "le": return Compare(propVal, cmpVal) <= 0;
                default: throw new ArgumentException("Invalid operator: " + oper);
            }
        }

        /// <summary>
        /// Apply the filter to the member(s) of an array
        /// </summary>
        /// <param name="obj">d-file value to test</param>
        /// <returns>True if any array member matches</returns>
        public bool TestArray(object obj)
        {
            // Get the object value to compare
            object propVal = GetPropValue(obj, field);
            if (propVal == null)
                return false;

            // Must be array
            if (!typeof(IEnumerable<object>).IsAssignableFrom(propVal.GetType()))
                throw new ArgumentException("Not an array: " + field);

            // Return true if any of the array members match the subfilter
            foreach (object val in (IEnumerable<object>)propVal)
                if (subFilter.TestItem(val))
                    return true;

            return false;
        }

        /// <summary>
        /// Simple {name} {operator} {value} filter properties (may also be a sub-filter)
        /// Field being filtered
        /// </summary>
        public string field { get; private set; }
        /// <summary>
        /// Operator for the comparison (null for "presence" test)
        /// </summary>
        public string oper { get; private set; }
        /// <summary>
        /// Reference value for the comparison (null for sub-filter against array)
        /// </summary>
        public object value { get; private set; }
        /// <summary>
        /// Integer reference value for the comparison (null for sub-filter against array)
        /// </summary>
        public int? intValue { get; private set; }
        /// <summary>
        /// Sub-filter for testing arrays - apply rest of the filter to any array member
        /// </summary>
        public ScimFilter subFilter { get; private set; }
    }
}
