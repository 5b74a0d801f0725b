// Stand-in for the document server's COM API (MFilesAPI): identifiers and values passed by value (ObjID, ObjVer, FileVer, TypedValue, Lookup, PropertyValue...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace MFilesAPI
{
	[Serializable]
	public class ObjID : ICloneable
	{
		public int Type { get; set; }
		public int ID { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }

		public void SetIDs( int objType, int id ) { Type = objType; ID = id; }

		internal ObjID Clone() { return (ObjID)MemberwiseClone(); }
		object ICloneable.Clone() { return Clone(); }

		public void FromJSON( string json )
		{
			var o = JsonConvert.DeserializeObject<ObjID>( json );
			Type = o.Type;
			ID = o.ID;
		}

		public override string ToString() { return Type + "-" + ID; }
	}

	[Serializable] public class ObjIDClass : ObjID { }

	[Serializable]
	public class ObjVerVersion
	{
		public MFObjVerVersionType Type { get; set; } = MFObjVerVersionType.MFObjVerVersionTypeLatest;
		public string ExternalRepositoryVersionID { get; set; }

		public void SetExternalRepositoryVersion( string versionID, int sortKey )
		{
			ExternalRepositoryVersionID = versionID;
			Type = MFObjVerVersionType.MFObjVerVersionTypeSpecific;
		}
	}

	[Serializable]
	public class ObjVer : ICloneable
	{
		int version = -1;

		public ObjID ObjID { get; set; } = new ObjID();
		public int Type { get { return ObjID.Type; } set { ObjID.Type = value; } }
		public int ID { get { return ObjID.ID; } set { ObjID.ID = value; } }
		public string ExternalRepositoryName { get { return ObjID.ExternalRepositoryName; } set { ObjID.ExternalRepositoryName = value; } }
		public string ExternalRepositoryObjectID { get { return ObjID.ExternalRepositoryObjectID; } set { ObjID.ExternalRepositoryObjectID = value; } }
		public ObjVerVersion VersionEx { get; set; } = new ObjVerVersion();

		// -1 stands for the latest version.
		public int Version
		{
			get { return version; }
			set
			{
				version = value;
				VersionEx.Type = value < 0 ? MFObjVerVersionType.MFObjVerVersionTypeLatest : MFObjVerVersionType.MFObjVerVersionTypeSpecific;
			}
		}

		public void SetIDs( int objType, int id, int objVersion ) { ObjID.SetIDs( objType, id ); Version = objVersion; }
		public void SetObjIDAndVersion( ObjID objID, int objVersion ) { ObjID = objID.Clone(); Version = objVersion; }
		public void SetSpecificVersion( int objType, int id, int objVersion ) { SetIDs( objType, id, objVersion ); }
		public void SetLatestVersionEx( ObjID objID ) { ObjID = objID.Clone(); Version = -1; }
		public bool IsLatest() { return Version < 0; }
		public bool IsSpecific() { return Version >= 0; }

		internal ObjVer Clone()
		{
			var c = (ObjVer)MemberwiseClone();
			c.ObjID = ObjID.Clone();
			c.VersionEx = (ObjVerVersion)VersionEx.MemberwiseCloneHelper();
			return c;
		}

		object ICloneable.Clone() { return Clone(); }

		public string ToJSON() { return JsonConvert.SerializeObject( new { Type, ID, Version } ); }

		public override string ToString() { return Type + "-" + ID + "-" + Version; }
	}

	[Serializable] public class ObjVerClass : ObjVer { }

	[Serializable]
	public class FileVer : ICloneable
	{
		int version = -1;

		public int ID { get; set; }
		public MFFileVerVersionType Type { get; set; } = MFFileVerVersionType.MFFileVerVersionTypeLatest;
		public string ExternalRepositoryFileID { get; set; }
		public string ExternalRepositoryFileVersionID { get; set; }

		// -1 stands for the latest version.
		public int Version
		{
			get { return version; }
			set { version = value; Type = value < 0 ? MFFileVerVersionType.MFFileVerVersionTypeLatest : MFFileVerVersionType.MFFileVerVersionTypeSpecific; }
		}

		public void SetSpecificVersion( int id, int fileVersion ) { ID = id; Version = fileVersion; }
		public void SetLatestVersion( int id ) { ID = id; Version = -1; }
		public void SetLatestExternalRepositoryFileVersion( string fileID ) { ExternalRepositoryFileID = fileID; Version = -1; }

		public void SetSpecificExternalRepositoryFileVersion( string fileID, string fileVersionID, int sortKey )
		{
			ExternalRepositoryFileID = fileID;
			ExternalRepositoryFileVersionID = fileVersionID;
			Type = MFFileVerVersionType.MFFileVerVersionTypeSpecific;
		}

		internal FileVer Clone() { return (FileVer)MemberwiseClone(); }
		object ICloneable.Clone() { return Clone(); }
	}

	[Serializable] public class FileVerClass : FileVer { }

	public interface IObjOrFileVer
	{
		ObjVer ObjVer { get; set; }
		FileVer FileVer { get; set; }
	}

	[Serializable]
	public class ObjOrFileVer : IObjOrFileVer
	{
		public ObjVer ObjVer { get; set; }
		public FileVer FileVer { get; set; }
	}

	[Serializable] public class ObjOrFileVerClass : ObjOrFileVer { }

	[Serializable]
	public class Lookup : ICloneable
	{
		public int Item { get; set; }
		public int ObjectType { get; set; }
		public int Version { get; set; } = -1;
		public string DisplayValue { get; set; } = "";
		public bool Deleted { get; set; }
		public bool Hidden { get; set; }
		public MFSpecialObjectFlag ObjectFlags { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public string ExternalRepositoryIconID { get; set; }
		public ObjVerVersion VersionEx { get; set; } = new ObjVerVersion();

		public string GetFormattedDisplayValue( bool markDeleted, bool markHidden, bool markVersion )
		{
			string text = DisplayValue;
			if( markVersion && Version >= 0 )
				text += " (" + Version + ")";
			if( markDeleted && Deleted )
				text += " (deleted)";
			if( markHidden && Hidden )
				text += " (hidden)";
			return text;
		}

		internal Lookup Clone()
		{
			var c = (Lookup)MemberwiseClone();
			c.VersionEx = (ObjVerVersion)VersionEx.MemberwiseCloneHelper();
			return c;
		}

		object ICloneable.Clone() { return Clone(); }
	}

	[Serializable] public class LookupClass : Lookup { }

	[Serializable]
	public class Lookups : ComCollection<Lookup>
	{
		// 1-based index of the lookup that points at the item, -1 when none does.
		public int GetLookupIndexByItem( int item )
		{
			int i = items.FindIndex( l => l.Item == item );
			return i < 0 ? -1 : i + 1;
		}
	}

	[Serializable] public class LookupsClass : Lookups { }

	[Serializable]
	public class TypedValue : ICloneable
	{
		object value;

		MFDataType dataType = MFDataType.MFDatatypeUninitialized;

		// Setting a single-select type on a multi-select value keeps its first lookup.
		public MFDataType DataType
		{
			get { return dataType; }
			set
			{
				if( value == MFDataType.MFDatatypeLookup && this.value is Lookups ls )
					this.value = ls.Count > 0 ? ls[ 1 ] : null;
				else if( value == MFDataType.MFDatatypeMultiSelectLookup && this.value is Lookup l )
					this.value = Convert( value, l );
				dataType = value;
			}
		}

		// Scalars as they are; a lookup as its item ID, a multi-select lookup as the item IDs.
		public object Value
		{
			get
			{
				if( value is Lookup l )
					return l.Item;
				if( value is Lookups ls )
					return ls.Select( x => (object)x.Item ).ToArray();
				return value;
			}
		}

		public string DisplayValue
		{
			get
			{
				switch( value )
				{
					case null: return "";
					case Lookup l: return l.DisplayValue;
					case Lookups ls: return string.Join( "; ", ls.Select( x => x.DisplayValue ) );
					case DateTime d:
						if( DataType == MFDataType.MFDatatypeDate )
							return d.ToString( "d", CultureInfo.CurrentCulture );
						if( DataType == MFDataType.MFDatatypeTime )
							return d.ToString( "T", CultureInfo.CurrentCulture );
						return d.ToString( CultureInfo.CurrentCulture );
					case bool b: return b ? "Yes" : "No";
					case IFormattable f: return f.ToString( null, CultureInfo.CurrentCulture );
					default: return value.ToString();
				}
			}
		}

		public TypedValue() { }

		internal TypedValue( MFDataType dataType, object v ) { SetValue( dataType, v ); }

		public void SetValue( MFDataType dataType, object v )
		{
			this.dataType = dataType;
			value = v == null || v is DBNull ? null : Convert( dataType, v );
		}

		static object Convert( MFDataType dataType, object v )
		{
			var inv = CultureInfo.InvariantCulture;
			switch( dataType )
			{
				case MFDataType.MFDatatypeText:
				case MFDataType.MFDatatypeMultiLineText:
					return System.Convert.ToString( v, inv );
				case MFDataType.MFDatatypeInteger:
					return System.Convert.ToInt32( v, inv );
				case MFDataType.MFDatatypeInteger64:
					return System.Convert.ToInt64( v, inv );
				case MFDataType.MFDatatypeFloating:
					return System.Convert.ToDouble( v, inv );
				case MFDataType.MFDatatypeBoolean:
					return v is string s ? ( s == "1" || s.Equals( "true", StringComparison.OrdinalIgnoreCase ) ) : System.Convert.ToBoolean( v, inv );
				case MFDataType.MFDatatypeDate:
					return System.Convert.ToDateTime( v, inv ).Date;
				case MFDataType.MFDatatypeTime:
				case MFDataType.MFDatatypeTimestamp:
				case MFDataType.MFDatatypeFILETIME:
					return System.Convert.ToDateTime( v, inv );
				case MFDataType.MFDatatypeLookup:
					if( v is Lookup l )
						return l.Clone();
					return new Lookup { Item = System.Convert.ToInt32( v, inv ) };
				case MFDataType.MFDatatypeMultiSelectLookup:
					var lookups = new Lookups();
					if( v is Lookups ls )
						lookups.AddRange( ls.Select( x => x.Clone() ) );
					else if( v is System.Collections.IEnumerable e && !( v is string ) )
						foreach( object o in e )
							lookups.Add( -1, o as Lookup ?? new Lookup { Item = System.Convert.ToInt32( o, inv ) } );
					else
						lookups.Add( -1, new Lookup { Item = System.Convert.ToInt32( v, inv ) } );
					return lookups;
				default:
					return v;
			}
		}

		public void SetValueToLookup( Lookup lookup ) { dataType = MFDataType.MFDatatypeLookup; value = lookup.Clone(); }

		public void SetValueToMultiSelectLookup( Lookups lookups ) { SetValue( MFDataType.MFDatatypeMultiSelectLookup, lookups ); }

		public void SetValueToNULL( MFDataType dataType ) { this.dataType = dataType; value = null; }

		public bool IsNULL() { return value == null || ( value is Lookups ls && ls.Count == 0 ); }

		public bool IsEmpty() { return IsNULL() || ( value is string s && s.Length == 0 ); }

		public bool IsUninitialized() { return DataType == MFDataType.MFDatatypeUninitialized; }

		public int GetLookupID()
		{
			if( value is Lookup l )
				return l.Item;
			if( value is Lookups ls && ls.Count > 0 )
				return ls[ 1 ].Item;
			throw Errors.Error( Errors.InvalidArgument, "The value is not a lookup." );
		}

		public Lookup GetValueAsLookup()
		{
			if( value is Lookup l )
				return l;
			if( value is Lookups ls && ls.Count > 0 )
				return ls[ 1 ];
			throw Errors.Error( Errors.InvalidArgument, "The value is not a lookup." );
		}

		public Lookups GetValueAsLookups()
		{
			if( value is Lookups ls )
				return ls;
			var result = new Lookups();
			if( value is Lookup l )
				result.Add( -1, l );
			return result;
		}

		// The value in an invariant form: lookups as their item IDs (folder paths, keys).
		internal string Serialized()
		{
			switch( value )
			{
				case null: return "";
				case DateTime d:
					return DataType == MFDataType.MFDatatypeDate ? d.ToString( "yyyy-MM-dd", CultureInfo.InvariantCulture )
						: d.ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture );
				case bool b: return b ? "true" : "false";
				case Lookup l: return l.Item.ToString( CultureInfo.InvariantCulture );
				case Lookups ls: return string.Join( ";", ls.Select( x => x.Item.ToString( CultureInfo.InvariantCulture ) ) );
				case IFormattable f: return f.ToString( null, CultureInfo.InvariantCulture );
				default: return value.ToString();
			}
		}

		internal object Raw { get { return value; } }

		// The stored lookups themselves (GetValueAsLookups copies a single lookup into a new collection).
		internal IEnumerable<Lookup> StoredLookups
		{
			get
			{
				if( value is Lookup l )
					return new[] { l };
				return value as Lookups ?? Enumerable.Empty<Lookup>();
			}
		}

		internal TypedValue Clone()
		{
			var c = new TypedValue();
			c.dataType = dataType;
			c.value = value is Lookup l ? l.Clone() : value is Lookups ls ? Convert( MFDataType.MFDatatypeMultiSelectLookup, ls ) : value;
			return c;
		}

		object ICloneable.Clone() { return Clone(); }
	}

	[Serializable] public class TypedValueClass : TypedValue { }

	[Serializable]
	public class PropertyValue : ICloneable
	{
		public int PropertyDef { get; set; }
		public TypedValue TypedValue { get; set; } = new TypedValue();
		public TypedValue Value { get { return TypedValue; } set { TypedValue = value; } }

		// Lookups read as their items' names, other values in an invariant form.
		public string GetValueAsUnlocalizedText()
		{
			var raw = TypedValue.Raw;
			return raw is Lookup || raw is Lookups ? TypedValue.DisplayValue : TypedValue.Serialized();
		}

		internal PropertyValue Clone() { return new PropertyValue { PropertyDef = PropertyDef, TypedValue = TypedValue.Clone() }; }
		object ICloneable.Clone() { return Clone(); }
	}

	[Serializable] public class PropertyValueClass : PropertyValue { }

	[Serializable]
	public class PropertyValues : ComCollection<PropertyValue>
	{
		public PropertyValue SearchForProperty( int propertyDef )
		{
			var pv = SearchForPropertyEx( propertyDef, true );
			if( pv == null )
				throw Errors.NotFoundError( "property " + propertyDef );
			return pv;
		}

		public PropertyValue SearchForPropertyEx( int propertyDef, bool caseSensitive )
		{
			return items.FirstOrDefault( p => p.PropertyDef == propertyDef );
		}

		public PropertyValue SearchForPropertyByAlias( Vault vault, string alias, bool caseSensitive )
		{
			int id = vault.PropertyDefOperations.GetPropertyDefIDByAlias( alias );
			return id < 0 ? null : SearchForPropertyEx( id, caseSensitive );
		}

		public int IndexOf( int propertyDef )
		{
			int i = items.FindIndex( p => p.PropertyDef == propertyDef );
			return i < 0 ? -1 : i + 1;
		}

		internal void Set( PropertyValue pv )
		{
			int i = items.FindIndex( p => p.PropertyDef == pv.PropertyDef );
			if( i < 0 )
				items.Add( pv.Clone() );
			else
				items[ i ] = pv.Clone();
		}

		internal PropertyValues Clone()
		{
			var c = new PropertyValues();
			c.AddRange( items.Select( p => p.Clone() ) );
			return c;
		}
	}

	[Serializable] public class PropertyValuesClass : PropertyValues { }

	[Serializable]
	public class NamedValues
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		// A missing name reads as null.
		public object this[ string name ]
		{
			get { object v; return values.TryGetValue( name, out v ) ? v : null; }
			set { values[ name ] = value; }
		}

		public Strings Names
		{
			get
			{
				var names = new Strings();
				names.AddRange( values.Keys );
				return names;
			}
		}

		// The COM "Value" indexed property: nv.Value[name].
		public NamedValues Value { get { return this; } }

		public bool Contains( string name ) { return values.ContainsKey( name ); }
		public object get_Value( string name ) { return this[ name ]; }
		public void set_Value( string name, object value ) { this[ name ] = value; }

		internal NamedValues Clone()
		{
			var c = new NamedValues();
			foreach( var kv in values )
				c.values[ kv.Key ] = kv.Value;
			return c;
		}
	}

	[Serializable] public class NamedValuesClass : NamedValues { }

	[Serializable]
	public class Timestamp
	{
		public uint Year { get; set; }
		public uint Month { get; set; }
		public uint Day { get; set; }
		public uint Hour { get; set; }
		public uint Minute { get; set; }
		public uint Second { get; set; }

		internal static Timestamp From( DateTime d )
		{
			return new Timestamp { Year = (uint)d.Year, Month = (uint)d.Month, Day = (uint)d.Day, Hour = (uint)d.Hour, Minute = (uint)d.Minute, Second = (uint)d.Second };
		}

		internal DateTime ToDateTime()
		{
			return Year == 0 ? DateTime.MaxValue : new DateTime( (int)Year, (int)Month, (int)Day, (int)Hour, (int)Minute, (int)Second, DateTimeKind.Utc );
		}
	}

	[Serializable] public class TimestampClass : Timestamp { }

	[Serializable]
	public class MFilesVersion
	{
		public int Major { get; set; }
		public int Minor { get; set; }
		public int Build { get; set; }
		public int Patch { get; set; }
		public string Display { get { return Major + "." + Minor + "." + Build + "." + Patch; } }
	}

	[Serializable]
	public class KeyNamePair
	{
		public int Key { get; set; }
		public string Name { get; set; }
	}

	[Serializable]
	public class ExternalViewID
	{
		public string ID { get; set; }
		public string ExternalRepositoryName { get; set; }
	}

	[Serializable]
	public class FolderID
	{
		public MFFolderDefType FolderType { get; set; }
		public int ViewID { get; set; }
		public ExternalViewID ExternalViewID { get; set; }
	}

	[Serializable]
	public class UserOrUserGroupID
	{
		public int UserOrGroupID { get; set; }
		public int UserOrGroupType { get; set; }
	}

	[Serializable]
	public class PropertyDefOrObjectType : ICloneable
	{
		public int ID { get; set; }
		public bool PropertyDef { get; set; }

		object ICloneable.Clone() { return MemberwiseClone(); }
	}

	[Serializable] public class PropertyDefOrObjectTypeClass : PropertyDefOrObjectType { }

	internal static class CloneExtensions
	{
		internal static object MemberwiseCloneHelper( this ObjVerVersion v ) { return new ObjVerVersion { Type = v.Type, ExternalRepositoryVersionID = v.ExternalRepositoryVersionID }; }
	}
}
