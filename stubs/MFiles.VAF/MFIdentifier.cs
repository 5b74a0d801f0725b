// Stand-in for MFiles.VAF.Configuration: vault element references (ID or alias) and their resolution against a vault.
using System;
using MFilesAPI;
using Newtonsoft.Json;

namespace MFiles.VAF.Configuration
{
	/// <summary>A reference to a vault element, written in JSON as an ID or an alias.</summary>
	[JsonConverter( typeof( MFIdentifierJsonConverter ) )]
	public class MFIdentifier
	{
		public string Alias { get; private set; }
		public int ID { get; private set; } = -1;
		public bool IsResolved { get; private set; }

		public MFIdentifier() { }

		public MFIdentifier( int id )
		{
			this.ID = id;
		}

		public MFIdentifier( string value )
		{
			int id;
			if( int.TryParse( value, out id ) )
				this.ID = id;
			else
				this.Alias = value;
		}

		public static implicit operator MFIdentifier( int id ) { return new MFIdentifier( id ); }

		public static implicit operator MFIdentifier( string value ) { return value == null ? null : new MFIdentifier( value ); }

		public bool IsEmpty => string.IsNullOrEmpty( this.Alias ) && this.ID < 0;

		/// <summary>Resolves the alias or checks the ID against the vault's elements of the given type.</summary>
		public MFIdentifier Resolve( Vault vault, Type type, bool throwIfNotResolved = true )
		{
			int id = -1;
			try
			{
				id = string.IsNullOrEmpty( this.Alias ) ? Check( vault, type, this.ID ) : ByAlias( vault, type, this.Alias );
			}
			catch( Exception )
			{
				id = -1;
			}
			this.IsResolved = id >= 0;
			if( this.IsResolved )
				this.ID = id;
			if( !this.IsResolved && throwIfNotResolved )
				throw new InvalidOperationException( "Cannot resolve " + type.Name + " '" + this + "'." );
			return this;
		}

		private static int ByAlias( Vault vault, Type type, string alias )
		{
			if( type == typeof( PropertyDef ) ) return vault.PropertyDefOperations.GetPropertyDefIDByAlias( alias );
			if( type == typeof( ObjType ) ) return vault.ObjectTypeOperations.GetObjectTypeIDByAlias( alias );
			if( type == typeof( ObjectClass ) ) return vault.ClassOperations.GetObjectClassIDByAlias( alias );
			if( type == typeof( UserGroup ) ) return vault.UserGroupOperations.GetUserGroupIDByAlias( alias );
			return -1;
		}

		private static int Check( Vault vault, Type type, int id )
		{
			if( id < 0 ) return -1;
			if( type == typeof( PropertyDef ) ) vault.PropertyDefOperations.GetPropertyDef( id );
			else if( type == typeof( ObjType ) ) vault.ObjectTypeOperations.GetObjectType( id );
			else if( type == typeof( ObjectClass ) ) vault.ClassOperations.GetObjectClass( id );
			else if( type == typeof( View ) ) vault.ViewOperations.GetView( id );
			else if( type == typeof( UserGroup ) ) vault.UserGroupOperations.GetUserGroup( id );
			return id;
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty( this.Alias ) ? this.ID.ToString() : this.Alias;
		}
	}

	/// <summary>Resolves references to IDs (-1 when not found).</summary>
	public class MFIdentiferResolver
	{
		public Vault Vault { get; private set; }

		public MFIdentiferResolver( Vault vault )
		{
			this.Vault = vault;
		}

		public int Resolve( Type type, MFIdentifier identifier )
		{
			if( identifier == null )
				return -1;
			var resolved = identifier.Resolve( this.Vault, type, false );
			return resolved.IsResolved ? resolved.ID : -1;
		}
	}

	/// <summary>Writes an MFIdentifier as its alias, or as its ID when it has none.</summary>
	public class MFIdentifierJsonConverter : JsonConverter
	{
		public override bool CanConvert( Type objectType ) { return objectType == typeof( MFIdentifier ); }

		public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer )
		{
			switch( reader.TokenType )
			{
				case JsonToken.Null: return null;
				case JsonToken.Integer: return new MFIdentifier( Convert.ToInt32( reader.Value ) );
				case JsonToken.String: return new MFIdentifier( (string)reader.Value );
			}
			throw new JsonSerializationException( "Unexpected token for a vault element reference: " + reader.TokenType );
		}

		public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
		{
			var id = (MFIdentifier)value;
			if( string.IsNullOrEmpty( id.Alias ) )
				writer.WriteValue( id.ID );
			else
				writer.WriteValue( id.Alias );
		}
	}
}
