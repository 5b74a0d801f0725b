// Stand-in for MFiles.VAF.Configuration.JsonMapping.Mappers/Converters: the standard value mappers of the JSON mapping.
using System;
using System.Linq;
using MFiles.VAF.Configuration.JsonMapping.Converters;
using MFilesAPI;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration.JsonMapping.Mappers
{
	/// <summary>Stores vault element references (aliases or IDs) as resolved IDs.</summary>
	public class MFIdentifierToIDMapper : IJsonValueMapper
	{
		public Vault Vault { get; private set; }

		public MFIdentifierToIDMapper( Vault vault )
		{
			this.Vault = vault;
		}

		public bool CanMap( DataMemberInfo dm, JsonMappingAttribute mapAttr )
		{
			return dm.UnderlyingType == typeof( MFIdentifier );
		}

		public JsonValueMapping CreateMapping( DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping )
		{
			var reference = dm.GetAttribute<VaultElementReferenceAttribute>();
			mapping.Converter = new MFIdentiferToIDConverter( this.Vault, reference?.AttributeType );
			return mapping;
		}
	}

	/// <summary>Stores [Flags] enums (names in the editor) as numbers.</summary>
	public class FlagsObjectMapper : IJsonValueMapper
	{
		public bool CanMap( DataMemberInfo dm, JsonMappingAttribute mapAttr )
		{
			return dm.UnderlyingType.IsEnum && dm.UnderlyingType.IsDefined( typeof( FlagsAttribute ), false );
		}

		public JsonValueMapping CreateMapping( DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping )
		{
			mapping.Converter = new FlagsConverter( dm.UnderlyingType, true );
			return mapping;
		}

		private class FlagsConverter : IJsonValueConverter
		{
			private readonly Type type;
			private readonly bool toNumber;

			public FlagsConverter( Type type, bool toNumber )
			{
				this.type = type;
				this.toNumber = toNumber;
			}

			public void ConvertValue( JToken sourceValue, JToken targetValue )
			{
				long value = JsonConfFlagConverter.ToFlags( this.type, sourceValue );
				new JObjectHelper().ReplaceValue( targetValue, this.toNumber ? (JToken)new JValue( value ) : JsonConfFlagConverter.ToNames( this.type, value ) );
			}

			public IJsonValueConverter Invert() { return new FlagsConverter( this.type, !this.toNumber ); }
		}
	}

	/// <summary>Writes enum values by name on both sides (stored numbers are read as well).</summary>
	public class EnumMapper : IJsonValueMapper, IJsonValueConverter
	{
		private Type type;

		public bool CanMap( DataMemberInfo dm, JsonMappingAttribute mapAttr )
		{
			return dm.UnderlyingType.IsEnum;
		}

		public JsonValueMapping CreateMapping( DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping )
		{
			mapping.Converter = new EnumMapper { type = dm.UnderlyingType };
			return mapping;
		}

		public void ConvertValue( JToken sourceValue, JToken targetValue )
		{
			if( targetValue.Type == JTokenType.Integer )
				new JObjectHelper().ReplaceValue( targetValue, Enum.ToObject( this.type, targetValue.Value<long>() ).ToString() );
		}

		public IJsonValueConverter Invert() { return this; }
	}

	/// <summary>Stores a configuration object ([MapObjectToArray]) as the array of its member values, in member order.</summary>
	public class ObjectToArrayMapper : IJsonValueMapper
	{
		public bool CanMap( DataMemberInfo dm, JsonMappingAttribute mapAttr )
		{
			return dm.GetAttribute<MapObjectToArrayAttribute>() != null;
		}

		public JsonValueMapping CreateMapping( DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping )
		{
			var names = DataMemberInfo.Of( dm.UnderlyingType ).Select( m => m.Name ).ToArray();
			mapping.Converter = new ArrayConverter( names, true );
			return mapping;
		}

		private class ArrayConverter : IJsonValueConverter
		{
			private readonly string[] names;
			private readonly bool toArray;

			public ArrayConverter( string[] names, bool toArray )
			{
				this.names = names;
				this.toArray = toArray;
			}

			public void ConvertValue( JToken sourceValue, JToken targetValue )
			{
				JToken result;
				if( this.toArray && targetValue is JObject obj )
					result = new JArray( this.names.TakeWhile( n => obj[ n ] != null ).Select( n => obj[ n ] ) );
				else if( !this.toArray && targetValue is JArray array )
					result = new JObject( array.Take( this.names.Length ).Select( ( v, i ) => new JProperty( this.names[ i ], v ) ) );
				else
					return;
				new JObjectHelper().ReplaceValue( targetValue, result );
			}

			public IJsonValueConverter Invert() { return new ArrayConverter( this.names, !this.toArray ); }
		}
	}
}

namespace MFiles.VAF.Configuration.JsonMapping.Converters
{
	/// <summary>Resolves references (single or in an array) to IDs; the inverse keeps the IDs as references.</summary>
	public class MFIdentiferToIDConverter : IJsonValueConverter
	{
		public Vault Vault { get; private set; }
		public Type ElementType { get; private set; }
		public bool WriteIdAsString { get; set; }

		public MFIdentiferToIDConverter( Vault vault, Type elementType )
		{
			this.Vault = vault;
			this.ElementType = elementType;
		}

		public void ConvertValue( JToken sourceValue, JToken targetValue )
		{
			if( targetValue is JArray array )
			{
				foreach( var item in array.ToList() )
					this.ConvertValue( item, item );
				return;
			}
			if( targetValue.Type != JTokenType.String && targetValue.Type != JTokenType.Integer )
				return;
			int id = targetValue.Type == JTokenType.Integer ? targetValue.Value<int>() : -1;
			if( targetValue.Type == JTokenType.String && this.ElementType != null && this.Vault != null )
				id = new MFIdentiferResolver( this.Vault ).Resolve( this.ElementType, targetValue.Value<string>() );
			else if( targetValue.Type == JTokenType.String && !int.TryParse( targetValue.Value<string>(), out id ) )
				return;
			if( id < 0 )
				return; // Unresolved: the reference is kept as written.
			new JObjectHelper().ReplaceValue( targetValue, this.WriteIdAsString ? new JValue( id.ToString() ) : new JValue( id ) );
		}

		public IJsonValueConverter Invert()
		{
			return new IDToMFIdentifierConverter( this );
		}

		/// <summary>Stored IDs (numbers or numeric strings) become numbers in the editor JSON.</summary>
		private class IDToMFIdentifierConverter : IJsonValueConverter
		{
			private readonly MFIdentiferToIDConverter forward;

			public IDToMFIdentifierConverter( MFIdentiferToIDConverter forward ) { this.forward = forward; }

			public void ConvertValue( JToken sourceValue, JToken targetValue )
			{
				if( targetValue is JArray array )
				{
					foreach( var item in array.ToList() )
						this.ConvertValue( item, item );
					return;
				}
				int id;
				if( targetValue.Type == JTokenType.String && int.TryParse( targetValue.Value<string>(), out id ) )
					new JObjectHelper().ReplaceValue( targetValue, new JValue( id ) );
			}

			public IJsonValueConverter Invert() { return this.forward; }
		}
	}
}
