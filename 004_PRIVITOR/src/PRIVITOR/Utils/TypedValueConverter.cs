using System;
using System.Globalization;
using System.Linq;
using MFilesAPI;

namespace PRIVITOR
{
    /// <summary>
    /// Typed values as text in folder paths and search values: numbers and dates in invariant form
    /// (dates yyyy-MM-dd, times HH:mm:ss, timestamps yyyy-MM-ddTHH:mm:ss), booleans true/false, lookups by item ID
    /// and multi-select lookups as IDs separated by commas.
    /// </summary>
    public static class TypedValueConverter
    {
        public static string ToString(TypedValue value)
        {
            if (value.IsNULL())
                return "";
            switch (value.DataType)
            {
                case MFDataType.MFDatatypeLookup:
                    return value.GetLookupID().ToString(CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeMultiSelectLookup:
                    return string.Join(",", value.GetValueAsLookups().Cast<Lookup>().Select(l => l.Item.ToString(CultureInfo.InvariantCulture)));
                case MFDataType.MFDatatypeDate:
                    return ((DateTime)value.Value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeTime:
                    return ((DateTime)value.Value).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeTimestamp:
                    return ((DateTime)value.Value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeBoolean:
                    return (bool)value.Value ? "true" : "false";
                default:
                    return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The typed value that a text stands for; an empty text is the empty value of the type.
        /// </summary>
        public static TypedValue ToValue(string text, MFDataType dataType)
        {
            var value = new TypedValueClass();
            if (string.IsNullOrEmpty(text))
                value.SetValueToNULL(dataType);
            else
                value.SetValue(dataType, Parse(text, dataType));
            return value;
        }

        private static object Parse(string text, MFDataType dataType)
        {
            switch (dataType)
            {
                case MFDataType.MFDatatypeInteger:
                case MFDataType.MFDatatypeLookup:
                    return int.Parse(text, CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeInteger64:
                    return long.Parse(text, CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeFloating:
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeMultiSelectLookup:
                    return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => (object)int.Parse(id, CultureInfo.InvariantCulture)).ToArray();
                case MFDataType.MFDatatypeDate:
                case MFDataType.MFDatatypeTime:
                case MFDataType.MFDatatypeTimestamp:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                case MFDataType.MFDatatypeBoolean:
                    return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                default:
                    return text;
            }
        }
    }
}
