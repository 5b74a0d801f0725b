using System;
using System.Collections.Generic;
using MFilesAPI;

namespace PRIVITOR
{
    /// <summary>
    /// The letters of the search query grammar (after "q" and after "p...f") and what they stand for.
    /// The client reads them from the mappings script.
    /// </summary>
    public static class Mappings
    {
        /// <summary>
        /// Where a quick search looks: metadata, file contents or both.
        /// </summary>
        public static readonly Dictionary<char, MFFullTextSearchFlags> searchFrom = new Dictionary<char, MFFullTextSearchFlags>
        {
            { 'm', MFFullTextSearchFlags.MFFullTextSearchFlagNameValue },
            { 'f', MFFullTextSearchFlags.MFFullTextSearchFlagFileName },
            { 'b', MFFullTextSearchFlags.MFFullTextSearchFlagNameValue | MFFullTextSearchFlags.MFFullTextSearchFlagFileName }
        };

        /// <summary>
        /// How the words of a quick search match: any of them or all of them.
        /// </summary>
        public static readonly Dictionary<char, MFFullTextSearchFlags> matchWords = new Dictionary<char, MFFullTextSearchFlags>
        {
            { 'o', MFFullTextSearchFlags.MFFullTextSearchFlagAnyWords },
            { 'a', MFFullTextSearchFlags.MFFullTextSearchFlagAllWords }
        };

        /// <summary>
        /// The function applied to a property value before comparing it.
        /// </summary>
        public static readonly Dictionary<char, MFDataFunction> dataFunctions = new Dictionary<char, MFDataFunction>
        {
            { 'n', MFDataFunction.MFDataFunctionNoOp },
            { 'm', MFDataFunction.MFDataFunctionMonth },
            { 'y', MFDataFunction.MFDataFunctionYearAndMonth },
            { 'f', MFDataFunction.MFDataFunctionDaysFrom },
            { 't', MFDataFunction.MFDataFunctionDaysTo },
            { 'c', MFDataFunction.MFDataFunctionFirstCharAlphabetically },
            { 's', MFDataFunction.MFDataFunctionFirstCharIgnoreSpacesAlphabetically }
        };
    }

    /// <summary>
    /// The letter of each data type in folder paths ("L12" a lookup folder) and search keys ("pl100" a lookup property).
    /// V, Y and U are left to views, traditional folders and external views of the folder paths.
    /// </summary>
    public static class DataTypeCharMapping
    {
        private static readonly Dictionary<MFDataType, char> chars = new Dictionary<MFDataType, char>
        {
            { MFDataType.MFDatatypeUninitialized, 'N' },
            { MFDataType.MFDatatypeText, 'T' },
            { MFDataType.MFDatatypeInteger, 'I' },
            { MFDataType.MFDatatypeFloating, 'R' },
            { MFDataType.MFDatatypeDate, 'D' },
            { MFDataType.MFDatatypeTime, 'C' },
            { MFDataType.MFDatatypeTimestamp, 'S' },
            { MFDataType.MFDatatypeBoolean, 'B' },
            { MFDataType.MFDatatypeLookup, 'L' },
            { MFDataType.MFDatatypeMultiSelectLookup, 'M' },
            { MFDataType.MFDatatypeInteger64, 'J' },
            { MFDataType.MFDatatypeFILETIME, 'F' },
            { MFDataType.MFDatatypeMultiLineText, 'W' },
            { MFDataType.MFDatatypeACL, 'A' }
        };

        public static char GetDataType(MFDataType dataType)
        {
            char c;
            if (!chars.TryGetValue(dataType, out c))
                throw new ArgumentException("No letter for the data type " + dataType);
            return c;
        }

        public static MFDataType GetDataType(char c)
        {
            foreach (var pair in chars)
            {
                if (pair.Value == char.ToUpperInvariant(c))
                    return pair.Key;
            }
            throw new ArgumentException(string.Format("'{0}' is not a data type.", c));
        }
    }
}
