using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A value of a given data type.
	/// </summary>
	[Serializable]
	public class TypedValue
	{


		public TypedValue()
		{
		}

		/// <summary>
		/// A value of the given data type; null makes an empty value.
		/// </summary>
		public TypedValue(DataType dataType, object value)
		{
			this.DataType = dataType;
			this.Value = TypedValueData.From(dataType, value);
		}

		public TypedValue(int value) : this(DataType.Integer, value)
		{
		}

		public TypedValue(double value) : this(DataType.Floating, value)
		{
		}

		public TypedValue(bool value) : this(DataType.Boolean, value)
		{
		}

		public DataType DataType { get; set; }

		public TypedValueData Value { get; set; } = new TypedValueData();

		public static TypedValue Text(string text)
		{
			return new TypedValue(DataType.Text, text);
		}

		/// <summary>
		/// The value as text, as it is shown to users.
		/// </summary>
		public string GetDisplayValue()
		{
			var v = this.Value;
			if (v == null || v.IsNull)
				return "";
			switch (this.DataType)
			{
			case DataType.Text:
			case DataType.MultiLineText:
				return v.Text ?? "";
			case DataType.Integer:
			case DataType.Integer64:
				return v.Integer?.ToString(CultureInfo.CurrentCulture) ?? "";
			case DataType.Floating:
				return v.FloatingPoint?.ToString(CultureInfo.CurrentCulture) ?? "";
			case DataType.Boolean:
				return v.Boolean == true ? "Yes" : "No";
			case DataType.Date:
				return v.DateTime?.ToShortDateString() ?? "";
			case DataType.Time:
				return v.DateTime?.ToLongTimeString() ?? "";
			case DataType.Timestamp:
				return v.DateTime?.ToString(CultureInfo.CurrentCulture) ?? "";
			case DataType.Lookup:
				return v.Lookup?.Name ?? "";
			case DataType.MultiSelectLookup:
				return string.Join("; ", (v.Lookups ?? new List<Lookup>()).Select(l => l.Name));
			default:
				return v.Text ?? "";
			}
		}
	}

	/// <summary>
	/// The value of a <see cref="TypedValue"/>; the member of its data type is set.
	/// </summary>
	[Serializable]
	public class TypedValueData
	{
		public bool IsNull { get; set; } = true;

		public string Text { get; set; }

		public long? Integer { get; set; }

		public double? FloatingPoint { get; set; }

		public bool? Boolean { get; set; }

		/// <summary>
		/// The value of a date, time or timestamp.
		/// </summary>
		public DateTime? DateTime { get; set; }

		public Lookup Lookup { get; set; }

		public List<Lookup> Lookups { get; set; }

		internal static TypedValueData From(DataType dataType, object value)
		{
			var data = new TypedValueData { IsNull = value == null };
			if (value == null)
				return data;
			switch (dataType)
			{
			case DataType.Integer:
			case DataType.Integer64:
				data.Integer = Convert.ToInt64(value, CultureInfo.InvariantCulture);
				break;
			case DataType.Floating:
				data.FloatingPoint = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				break;
			case DataType.Boolean:
				data.Boolean = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
				break;
			case DataType.Date:
			case DataType.Time:
			case DataType.Timestamp:
				data.DateTime = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
				break;
			case DataType.Lookup:
				data.Lookup = value as Lookup ?? (value as IEnumerable<Lookup>)?.FirstOrDefault();
				break;
			case DataType.MultiSelectLookup:
				data.Lookups = value is Lookup single ? new List<Lookup> { single } : new List<Lookup>((IEnumerable<Lookup>)value);
				break;
			default:
				data.Text = Convert.ToString(value, CultureInfo.InvariantCulture);
				break;
			}
			return data;
		}
	}
}
