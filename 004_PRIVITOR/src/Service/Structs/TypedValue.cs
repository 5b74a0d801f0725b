/*
 * Wraps an M-Files typed value for transport. The constructor reads the data type, value, lookups
 * and display text, then derives a sorting key, a numeric-sort flag and a URI-encoded serialized
 * form. The optional data function (month, year-month, days-to or days-from, first-letter
 * grouping) changes how the display text and sorting key are formed. ToMFType works the other way:
 * it turns the stored fields back into an M-Files typed value, and a null result becomes a typed
 * NULL. Null, empty or uninitialized inputs keep only the data type and display text.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Globalization;
using System.Web;
using MFilesAPI;
using PRIVITOR;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
    public class TypedValue
    {
        /// <summary>
        /// The data function selects the grouping transform applied to the display text and key.
        /// The single-argument constructor passes the no-op function, so those values reach the
        /// plain date, time and integer handling at the end.
        /// </summary>
        public TypedValue(MFilesAPI.TypedValue value, MFDataFunction datafunc)
        {

            this.DataType = value.DataType;
            // Reading DisplayValue can throw a COMException. In that case the display text falls
            // back to an empty string and construction continues.
            try
            {
                DisplayValue = value.DisplayValue;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                DisplayValue = "";
            }

            // These defaults mean text sorting with an empty key. Each branch below overwrites
            // them where it has a better key.
            SortingKey = "";
            IsNumberSorting = false;

            // This early return leaves Value null and HasValue false. It also leaves
            // SerializedValue unset, because the encoding step at the end of the constructor is
            // skipped.
            if (value.IsNULL() || value.IsEmpty() || value.IsUninitialized())
            {
                Value = null;
                return;
            }
            else
            {
                HasValue = true;

                // Single and multi-select lookups are kept in Lookup and Lookups, and Value stays
                // null for them. ToMFType reads these two properties instead of Value for these
                // types.
                if (this.DataType == MFDataType.MFDatatypeLookup)
                {
                    Lookup = new Lookup(value.GetValueAsLookup());
                }
                else if (this.DataType == MFDataType.MFDatatypeMultiSelectLookup)
                {
                    Lookups = BriviNor.Structs.Lookup.ParseCollection(value.GetValueAsLookups());
                }
                else if (this.DataType == MFDataType.MFDatatypeFloating)
                {
                    CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
                    double tempValue = (double)value.Value;
                    Value = value.Value;
                    // The display text uses "G17" in the current UI culture, which gives full
                    // round-trip precision. For example, 0.1 is shown as 0.10000000000000001 in an
                    // English culture.
                    DisplayValue = tempValue.ToString("G17", culture);
                    if (tempValue<0)
                    {
                        tempValue = -tempValue;
                    }
                    // The key uses the default ToString of the current culture, not the G17
                    // display text. IsNumberSorting marks the key as numeric rather than
                    // alphabetic.
                    SortingKey = tempValue.ToString();
                    IsNumberSorting = true;
                }
                else
                {
                    Value = value.Value;

                    // modify the display value of the datafunction
                    if (datafunc == MFDataFunction.MFDataFunctionMonth) // month
                    {
                        if (this.DataType == MFDataType.MFDatatypeText)
                        {
                            int monthNumber = int.Parse(Value.ToString());
                            DisplayValue = Thread.CurrentThread.CurrentCulture.DateTimeFormat.MonthNames[monthNumber - 1];
                            SortingKey = Value.ToString();
                        }
                    }
                    else if (datafunc == MFDataFunction.MFDataFunctionYearAndMonth) // year month
                    {
                        if (this.DataType == MFDataType.MFDatatypeText)
                        {
                            // Year-month text is split on the hyphen into a year and a month. It
                            // is formatted with the culture's YearMonthPattern, and the key keeps
                            // the original text. Any other shape keeps the server's display text
                            // and an empty key.
                            string[] components = Value.ToString().Split(new char[] { '-' });
                            if (components.Length == 2)
                            {
                                int year = int.Parse(components[0]);
                                int month = int.Parse(components[1]);
                                DateTime date = new DateTime(year, month, 1);
                                DisplayValue = date.ToString(Thread.CurrentThread.CurrentCulture.DateTimeFormat.YearMonthPattern);
                                SortingKey = Value.ToString();
                            }
                        }
                    }
                    else if (datafunc == MFDataFunction.MFDataFunctionDaysTo || datafunc == MFDataFunction.MFDataFunctionDaysFrom)
                    {
                        // Days-to and days-from results are integer text. The display shows the
                        // raw number, and Convert.ToInt32 throws if the text is not an integer.
                        int dependent = Convert.ToInt32(Value.ToString());
                        if (dependent < 0)
                        {
                            dependent = -dependent;
                        }
                        SortingKey = dependent.ToString();
                        DisplayValue = value.Value.ToString();
                        IsNumberSorting = true;
                    }
                    else if (datafunc == MFDataFunction.MFDataFunctionFirstCharAlphabetically)
                    {
                        // First-letter grouping upper-cases the text. A range label such as "A -
                        // D" maps to itself as its key, while "0 - 9" and "OTHER" map to the
                        // separate key characters below. Any other text, such as a single letter,
                        // becomes its own key.
                        DisplayValue = value.Value.ToString().ToUpper();
                        Hashtable specials = new Hashtable();
                        specials.Add("A - D", "A - D");
                        specials.Add("E - H", "E - H");
                        specials.Add("I - L", "I - L");
                        specials.Add("M - P", "M - P");
                        specials.Add("Q - T", "Q - T");
                        specials.Add("U - Z", "U - Z");
                        specials.Add("0 - 9", "²");
                        specials.Add("OTHER", "■");
                        // Hashtable lookup here is case-sensitive, so only the upper-cased labels
                        // in the table match.
                        if (specials.ContainsKey(DisplayValue))
                        {
                            SortingKey = specials[DisplayValue].ToString();
                        }
                        else
                        {
                            SortingKey = DisplayValue;
                        }

                        // "OTHER" keeps its special sorting key but is displayed as "Other".
                        if(DisplayValue.Equals("OTHER"))
                        {
                            DisplayValue = "Other";
                        }
                    }
                    else if (datafunc == MFDataFunction.MFDataFunctionFirstCharIgnoreSpacesAlphabetically)
                    {
                        // In the ignore-spaces variant, the display text and the key are the same
                        // upper-cased text.
                        DisplayValue = (SortingKey = value.Value.ToString().ToUpper());
                    }
                    else
                    {
                        
                        // Without a data function, date, time and timestamp values are handled
                        // here. A DateTime Value is rebuilt with the same ticks but marked as UTC,
                        // so the clock reading is unchanged and only its Kind changes.
                        if (this.DataType == MFDataType.MFDatatypeDate || this.DataType == MFDataType.MFDatatypeTime || this.DataType == MFDataType.MFDatatypeTimestamp)
                        {
                            if (Value is DateTime)
                            {
                                DateTime dtTemp = (DateTime)Value;
                                dtTemp = new DateTime(dtTemp.Ticks, DateTimeKind.Utc);
                                Value = dtTemp;
                            }

                            DateTime v = (DateTime) value.Value;
                            // The key is the tick count of the raw value, written as decimal text.
                            SortingKey = v.Ticks.ToString();
                            if (this.DataType == MFDataType.MFDatatypeDate)
                            {
                                DisplayValue = v.ToShortDateString();
                            }

                            if (this.DataType == MFDataType.MFDatatypeTime)
                            {
                                DisplayValue = v.ToShortTimeString();
                            }

                            if (this.DataType == MFDataType.MFDatatypeTimestamp)
                            {
                                // Only timestamps are shifted, by the X-Timezone request header
                                // read as whole minutes to add. For example, "120" turns 10:00
                                // into 12:00 in the display text. A missing or non-integer header
                                // leaves the time unshifted, and Value and the key are never
                                // shifted. This step reads HttpContext.Current, so it needs an
                                // active request.
                                string timezoneHeader = Helper.GetRequestHeaderValue( HttpContext.Current.Request.Headers, "X-Timezone");
                                if (!string.IsNullOrEmpty(timezoneHeader))
                                {
                                    int timezoneOffset = 0;
                                    if (int.TryParse( timezoneHeader, out timezoneOffset))
                                    {
                                        v = v.AddMinutes(timezoneOffset);
                                    }
                                }
                                DisplayValue = v.ToShortDateString() + " " + v.ToShortTimeString();
                            }
                        }
                        // Integer types show their raw text and get a numeric key. A 64-bit value
                        // outside the Int32 range makes Convert.ToInt32 throw an
                        // OverflowException.
                        if (this.DataType == MFDataType.MFDatatypeInteger || this.DataType == MFDataType.MFDatatypeInteger64)
                        {
                            DisplayValue = value.Value.ToString();
                            int dependent = Convert.ToInt32(Value.ToString());
                            if (dependent < 0)
                            {
                                dependent = -dependent;
                            }
                            SortingKey = dependent.ToString();
                            IsNumberSorting = true;
                        }
                    }
                }
            }
            // The API value is turned into a string by TypedValueConverter and then URI-encoded.
            // Every path that did not return early reaches this step.
            SerializedValue = Helper.EncodeURIPart(TypedValueConverter.ToString(value));
        }

        public TypedValue(MFilesAPI.TypedValue value) :this(value, MFDataFunction.MFDataFunctionNoOp)
        {
        }

        public TypedValue()
        {
        }
        /// <summary>
        /// Builds a new M-Files typed value from the stored fields according to DataType. Each
        /// supported type yields an object or null, and any type not listed throws a
        /// NotImplementedException.
        /// </summary>
        public MFilesAPI.TypedValue ToMFType()
        {
            MFilesAPI.TypedValue result = new TypedValueClass();
            object objTemp;
            switch (DataType)
            {
                case MFDataType.MFDatatypeFloating:
                    objTemp = Value;
                    if (objTemp != null)
                    {
                        // A floating value that is not already a double, such as a string from a
                        // client, is parsed with the invariant culture, so the decimal separator
                        // must be a period. Text that cannot be parsed is rethrown as a
                        // FormatException with a user-facing message that wraps the original.
                        if (objTemp is double == false)
                        {
                            string str = objTemp.ToString();

                            try
                            {
                                objTemp = double.Parse(str, CultureInfo.InvariantCulture);
                            }
                            catch (FormatException ex)
                            {
                                throw new FormatException("Please enter a valid real number", ex);
                            }
                        }
                    }
                    break;
                case MFDataType.MFDatatypeInteger:
                case MFDataType.MFDatatypeInteger64:
                case MFDataType.MFDatatypeBoolean:
                case MFDataType.MFDatatypeText:
                case MFDataType.MFDatatypeMultiLineText:
                    {
                        objTemp = Value;
                        break;
                    }
                case MFDataType.MFDatatypeLookup:
                    if (Lookup != null)
                    {
                        objTemp = Lookup.ToMFType();
                    }
                    else
                    {
                        objTemp = null;
                    }
                    break;
                case MFDataType.MFDatatypeMultiSelectLookup:
                    if (Lookups != null)
                    {
                        // Multi-select lookups are turned back into an API collection through the
                        // Lookup.ParseCollection overload that takes the struct array.
                        objTemp = BriviNor.Structs.Lookup.ParseCollection(Lookups);
                    }
                    else
                    {
                        objTemp = null;
                    }
                    break;
                case MFDataType.MFDatatypeDate:
                case MFDataType.MFDatatypeTime:
                    // For dates and times, a DateTime is used as it is. A string is parsed with
                    // the invariant culture, and UTC is assumed when it has no zone. The initial
                    // DateTime.Now value is always overwritten.
                    if (Value != null)
                    {
                        DateTime attempt = DateTime.Now;
                        if (Value is DateTime)
                        {
                            attempt = (DateTime)Value;
                        }
                        else
                        {
                            attempt = DateTime.Parse((string)Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                        }
                        // Parsing with AssumeUniversal returns local time, and this call turns it
                        // back into UTC. A value already marked UTC stays unchanged.
                        attempt = attempt.ToUniversalTime();
                        objTemp = attempt;
                    }
                    else
                    {
                        objTemp = null;
                    }
                    break;
                case MFDataType.MFDatatypeTimestamp:
                    // Timestamps are cast directly. Unlike dates, a Value that is not a DateTime,
                    // such as a string, throws an InvalidCastException here.
                    if (Value != null)
                    {
                        DateTime timestamp = DateTime.Now;
                        timestamp = (DateTime)Value;
                        objTemp = timestamp;
                    }
                    else
                    {
                        objTemp = null;
                    }
                    break;
                default:
                    throw new NotImplementedException(String.Format("Datatype {0} not implemented", DataType));
            }
            // A null intermediate value becomes a typed NULL of the same data type rather than
            // leaving the result uninitialized.
            if (objTemp != null)
            {
                result.SetValue(DataType, objTemp);
            }
            else
            {
                result.SetValueToNULL(DataType);
            }
            return result;
        }

        /// <summary>
        /// Holds the raw API value. It is null for lookups and for empty values.
        /// </summary>
        public object Value { get; set; }

        public Lookup Lookup { get; set; }

        public Lookup[] Lookups { get; set; }

        /// <summary>
        /// Set to true only by the constructor when the API value is not null, empty or
        /// uninitialized.
        /// </summary>
        [DefaultValue(false)]
        public bool HasValue { get; set; }

        public string DisplayValue { get; set; }

        public string SerializedValue { get; set; }

        public MFDataType DataType { get; set; }

        /// <summary>
        /// The sort text derived by the constructor, which is empty unless a branch sets it.
        /// IsNumberSorting says whether it holds a number.
        /// </summary>
        public string SortingKey { get; set; }
        [DefaultValue(false)]
        public bool IsNumberSorting { get; set; }

        public bool HasAutomaticPermission { get; set; }
    }
}
