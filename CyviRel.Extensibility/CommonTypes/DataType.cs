using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Data type of a property definition. The short names and the MFDatatype* names stand for the same values.
	/// </summary>
	public enum DataType
	{
		Uninitialized = 0,
		Text = 1,
		Integer = 2,
		Floating = 3,
		Date = 5,
		Time = 6,
		Timestamp = 7,
		Boolean = 8,
		Lookup = 9,
		MultiSelectLookup = 10,
		Integer64 = 11,
		FILETIME = 12,
		MultiLineText = 13,
		ACL = 14,
		FloatingPoint = Floating,

		MFDatatypeUninitialized = Uninitialized,
		MFDatatypeText = Text,
		MFDatatypeInteger = Integer,
		MFDatatypeFloating = Floating,
		MFDatatypeDate = Date,
		MFDatatypeTime = Time,
		MFDatatypeTimestamp = Timestamp,
		MFDatatypeBoolean = Boolean,
		MFDatatypeLookup = Lookup,
		MFDatatypeMultiSelectLookup = MultiSelectLookup,
		MFDatatypeInteger64 = Integer64,
		MFDatatypeFILETIME = FILETIME,
		MFDatatypeMultiLineText = MultiLineText,
		MFDatatypeACL = ACL,
	}
}
