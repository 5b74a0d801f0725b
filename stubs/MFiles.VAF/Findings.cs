// Stand-in for MFiles.VAF.Configuration: validation findings and the [Flags] enum converter of the editor JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration
{
	[JsonConverter( typeof( Newtonsoft.Json.Converters.StringEnumConverter ) )]
	public enum ValidationFindingType
	{
		Hint,
		Warning,
		Error,
		Exception
	}

	/// <summary>One problem found in a configuration.</summary>
	public class ValidationFinding
	{
		[JsonProperty( "type" )]
		public ValidationFindingType Type { get; set; }
		[JsonProperty( "domain" )]
		public string Domain { get; set; }
		[JsonProperty( "label" )]
		public string Label { get; set; }
		[JsonProperty( "path" )]
		public string Path { get; set; }
		[JsonProperty( "message" )]
		public string Message { get; set; }
		[JsonProperty( "details" )]
		public string Details { get; set; }

		public ValidationFinding( ValidationFindingType type, string location, string message )
		{
			this.Type = type;
			this.Label = location;
			this.Message = message;
		}

		public ValidationFinding( ValidationFindingType type, string domain, string label, string path, string message, string details )
		{
			this.Type = type;
			this.Domain = domain;
			this.Label = label;
			this.Path = path;
			this.Message = message;
			this.Details = details;
		}

		public override string ToString()
		{
			return this.Type + ": " + this.Label + ": " + this.Message;
		}
	}

	/// <summary>Reads and writes a [Flags] enum as the array of its set flag names.</summary>
	public class JsonConfFlagConverter : JsonConverter
	{
		public override bool CanConvert( Type objectType )
		{
			return ( Nullable.GetUnderlyingType( objectType ) ?? objectType ).IsEnum;
		}

		public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer )
		{
			var enumType = Nullable.GetUnderlyingType( objectType ) ?? objectType;
			var token = JToken.Load( reader );
			if( token.Type == JTokenType.Null )
				return null;
			return Enum.ToObject( enumType, ToFlags( enumType, token ) );
		}

		/// <summary>The numeric value of flags written as an array of names, a comma-separated string or a number.</summary>
		public static long ToFlags( Type enumType, JToken token )
		{
			if( token.Type == JTokenType.Integer )
				return token.Value<long>();
			IEnumerable<string> names = token.Type == JTokenType.Array
				? token.Values<string>()
				: token.Value<string>().Split( ',' );
			long value = 0;
			foreach( var name in names.Select( n => n.Trim() ).Where( n => n != "" ) )
				value |= Convert.ToInt64( Enum.Parse( enumType, name, true ) );
			return value;
		}

		/// <summary>The names of the single flags set in a value.</summary>
		public static JArray ToNames( Type enumType, long value )
		{
			var names = new JArray();
			foreach( var v in Enum.GetValues( enumType ) )
			{
				long flag = Convert.ToInt64( v );
				if( flag != 0 && ( value & flag ) == flag && !names.Any( n => (string)n == v.ToString() ) )
					names.Add( v.ToString() );
			}
			return names;
		}

		public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
		{
			ToNames( value.GetType(), Convert.ToInt64( value ) ).WriteTo( writer );
		}
	}
}
