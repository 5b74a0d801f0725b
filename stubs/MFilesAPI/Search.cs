// Stand-in for the document server's COM API (MFilesAPI): search conditions and the search over the vault's objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace MFilesAPI
{
	[Serializable]
	public class Expression : ICloneable
	{
		public MFExpressionType Type { get; private set; }
		public int DataPropertyValuePropertyDef { get { return propertyDef; } set { propertyDef = value; Type = MFExpressionType.MFExpressionTypePropertyValue; } }
		public MFDataFunction DataPropertyValueDataFunction { get; set; }
		public MFStatusType DataStatusValueType { get { return statusType; } set { statusType = value; Type = MFExpressionType.MFExpressionTypeStatusValue; } }
		public MFDataFunction DataStatusValueDataFunction { get; set; }
		internal MFDataType DataTypedValueDataType { get; private set; }
		public int DataTypedValueValueList { get; private set; }
		public MFDataFunction DataTypedValueDataFunction { get; set; }
		internal MFValueListItemPropertyDef DataValueListItemPropertyDef { get; private set; }
		internal MFFullTextSearchFlags DataAnyFieldFTSFlags { get; private set; }
		public PropertyDefOrObjectTypes IndirectionLevels { get; set; } = new PropertyDefOrObjectTypes();

		int propertyDef;
		MFStatusType statusType;

		public void SetPropertyValueExpression( int propertyDef, MFParentChildBehavior behavior, PropertyDefOrObjectTypes indirectionLevels = null )
		{
			DataPropertyValuePropertyDef = propertyDef;
			IndirectionLevels = indirectionLevels ?? new PropertyDefOrObjectTypes();
		}

		public void SetStatusValueExpression( MFStatusType statusType, PropertyDefOrObjectTypes indirectionLevels = null )
		{
			DataStatusValueType = statusType;
			IndirectionLevels = indirectionLevels ?? new PropertyDefOrObjectTypes();
		}

		public void SetTypedValueExpression( MFDataType dataType, int valueList, MFParentChildBehavior behavior = MFParentChildBehavior.MFParentChildBehaviorNone, PropertyDefOrObjectTypes indirectionLevels = null )
		{
			Type = MFExpressionType.MFExpressionTypeTypedValue;
			DataTypedValueDataType = dataType;
			DataTypedValueValueList = valueList;
			IndirectionLevels = indirectionLevels ?? new PropertyDefOrObjectTypes();
		}

		public void SetValueListItemExpression( MFValueListItemPropertyDef propertyDef, MFParentChildBehavior behavior, PropertyDefOrObjectTypes indirectionLevels = null )
		{
			Type = MFExpressionType.MFExpressionTypeValueListItem;
			DataValueListItemPropertyDef = propertyDef;
		}

		public void SetAnyFieldExpression( MFFullTextSearchFlags flags )
		{
			Type = MFExpressionType.MFExpressionTypeAnyField;
			DataAnyFieldFTSFlags = flags;
		}

		internal Expression Clone()
		{
			var c = (Expression)MemberwiseClone();
			c.IndirectionLevels = new PropertyDefOrObjectTypes();
			c.IndirectionLevels.AddRange( IndirectionLevels );
			return c;
		}

		object ICloneable.Clone() { return Clone(); }

		// The indirection levels followed by the property itself.
		public PropertyDefOrObjectTypes GetWholeExpressionAsIndirectionLevels()
		{
			var levels = new PropertyDefOrObjectTypes();
			levels.AddRange( IndirectionLevels );
			if( Type == MFExpressionType.MFExpressionTypePropertyValue )
				levels.Add( -1, new PropertyDefOrObjectType { ID = propertyDef, PropertyDef = true } );
			return levels;
		}
	}

	[Serializable] public class ExpressionClass : Expression { }

	// A view's grouping level.
	[Serializable]
	public class ExpressionEx : ICloneable
	{
		public Expression Expression { get; set; } = new Expression();
		public string NULLFolderName { get; set; } = "(no value)";

		object ICloneable.Clone() { return new ExpressionEx { Expression = Expression.Clone(), NULLFolderName = NULLFolderName }; }
	}

	[Serializable] public class ExpressionExs : ComCollection<ExpressionEx> { }

	[Serializable]
	public class SearchCondition : ICloneable
	{
		public MFConditionType ConditionType { get; set; } = MFConditionType.MFConditionTypeEqual;
		public Expression Expression { get; set; } = new Expression();
		public TypedValue TypedValue { get; set; } = new TypedValue();

		public void Set( Expression expression, MFConditionType conditionType, TypedValue value )
		{
			Expression = expression;
			ConditionType = conditionType;
			TypedValue = value;
		}

		object ICloneable.Clone() { return new SearchCondition { ConditionType = ConditionType, Expression = Expression.Clone(), TypedValue = TypedValue.Clone() }; }
	}

	[Serializable] public class SearchConditionClass : SearchCondition { }

	[Serializable]
	public class SearchConditions : ComCollection<SearchCondition>
	{
		// The stand-in server exports searches as a JSON array of conditions ({"propertyDef"|"status", "condition", "value"}).
		public void AppendFromExportedSearchString( string exported )
		{
			JArray conditions;
			try { conditions = JArray.Parse( exported ); }
			catch( Newtonsoft.Json.JsonException ) { throw Errors.Error( Errors.InvalidArgument, "The exported search string is not valid." ); }
			foreach( JObject c in conditions )
				Add( -1, Seed.Condition( c ) );
		}
	}

	[Serializable] public class SearchConditionsClass : SearchConditions { }

	[Serializable]
	public class SearchCriteria
	{
		public MFPredefinedSearchFilterType PredefinedSearchFilter { get; set; }

		public SearchConditions GetAsSearchConditions( bool excludeDeleted, bool includeFullText, bool includeFilters )
		{
			var result = new SearchConditions();
			if( PredefinedSearchFilter == MFPredefinedSearchFilterType.MFPredefinedSearchFilterTypeDocuments )
			{
				var sc = new SearchCondition();
				sc.Expression.SetStatusValueExpression( MFStatusType.MFStatusTypeObjectTypeID );
				sc.TypedValue.SetValue( MFDataType.MFDatatypeLookup, (int)MFBuiltInObjectType.MFBuiltInObjectTypeDocument );
				result.Add( -1, sc );
			}
			return result;
		}
	}

	[Serializable] public class SearchCriteriaClass : SearchCriteria { }

	[Serializable]
	public class SearchDef
	{
		public SearchConditions Conditions { get; set; } = new SearchConditions();
		public bool LookInAllVersions { get; set; }
		public bool ReturnLatestVisibleVersion { get; set; } = true;
	}

	[Serializable] public class SearchDefClass : SearchDef { }

	internal static class Search
	{
		// -102 stands for documents and document collections alike.
		const int DocumentsAndCollections = -102;

		internal static bool Matches( Vault session, ObjectRecord record, VersionRecord version, SearchConditions conditions )
		{
			return conditions.All( c => Matches( session, record, version, c ) );
		}

		internal static int Score( ObjectRecord record, VersionRecord version, SearchConditions conditions )
		{
			return conditions.Where( c => c.Expression.Type == MFExpressionType.MFExpressionTypeAnyField )
				.Sum( c => Words( c.TypedValue.DisplayValue ).Count( w => Text( record, version ).IndexOf( w, StringComparison.OrdinalIgnoreCase ) >= 0 ) );
		}

		static bool Matches( Vault session, ObjectRecord record, VersionRecord version, SearchCondition c )
		{
			var e = c.Expression;
			switch( e.Type )
			{
				case MFExpressionType.MFExpressionTypePropertyValue:
					return Compare( version.Properties.SearchForPropertyEx( e.DataPropertyValuePropertyDef, true )?.TypedValue, c );
				case MFExpressionType.MFExpressionTypeStatusValue:
					return Status( session, record, e.DataStatusValueType, c );
				case MFExpressionType.MFExpressionTypeTypedValue:
					var store = session.Store;
					var values = version.Properties.Where( pv => store.PropertyDefs.TryGetValue( pv.PropertyDef, out var pd ) && pd.BasedOnValueList && pd.ValueList == e.DataTypedValueValueList ).ToList();
					bool any = values.Any( pv => Compare( pv.TypedValue, c ) );
					return c.ConditionType == MFConditionType.MFConditionTypeNotEqual ? values.All( pv => Compare( pv.TypedValue, c ) ) : any;
				case MFExpressionType.MFExpressionTypeAnyField:
					var words = Words( c.TypedValue.DisplayValue ).ToList();
					if( words.Count == 0 )
						return true;
					string text = Text( record, version );
					bool Has( string w ) => text.IndexOf( w, StringComparison.OrdinalIgnoreCase ) >= 0;
					bool hit = ( e.DataAnyFieldFTSFlags & MFFullTextSearchFlags.MFFullTextSearchFlagAnyWords ) != 0 ? words.Any( Has ) : words.All( Has );
					return c.ConditionType == MFConditionType.MFConditionTypeDoesNotContain ? !hit : hit;
				default:
					return true;
			}
		}

		static IEnumerable<string> Words( string text ) { return ( text ?? "" ).Split( new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( w => w.Trim( '"', '*' ) ).Where( w => w.Length > 0 ); }

		// What a full-text search looks through: property values, file names and the content of text files.
		static string Text( ObjectRecord record, VersionRecord version )
		{
			var sb = new StringBuilder();
			foreach( var pv in version.Properties )
				sb.Append( pv.TypedValue.DisplayValue ).Append( '\n' );
			foreach( var f in version.Files )
			{
				sb.Append( f.Title ).Append( '.' ).Append( f.Extension ).Append( '\n' );
				if( f.Extension.Equals( "txt", StringComparison.OrdinalIgnoreCase ) )
					sb.Append( Encoding.UTF8.GetString( f.Content ) ).Append( '\n' );
			}
			return sb.ToString();
		}

		static bool Status( Vault session, ObjectRecord record, MFStatusType type, SearchCondition c )
		{
			var tv = c.TypedValue;
			switch( type )
			{
				case MFStatusType.MFStatusTypeObjectTypeID:
					int wanted = LookupOrInt( tv );
					bool same = wanted == DocumentsAndCollections ? record.Type == 0 || record.Type == 9 : record.Type == wanted;
					return c.ConditionType == MFConditionType.MFConditionTypeNotEqual ? !same : same;
				case MFStatusType.MFStatusTypeObjectID:
					return CompareValues( record.ID, Convert.ToInt32( tv.Raw, CultureInfo.InvariantCulture ), c.ConditionType );
				case MFStatusType.MFStatusTypeDeleted:
					bool deleted = tv.Raw is bool b && b;
					return c.ConditionType == MFConditionType.MFConditionTypeNotEqual ? record.Deleted != deleted : record.Deleted == deleted;
				case MFStatusType.MFStatusTypeCheckedOutTo:
					// -100 stands for the current user.
					int to = tv.IsNULL() ? 0 : LookupOrInt( tv );
					return CompareValues( record.CheckedOutTo, to == -100 ? session.Info.UserID : to, c.ConditionType );
				case MFStatusType.MFStatusTypeExtID:
					return Compare( new TypedValue( MFDataType.MFDatatypeText, record.ID.ToString( CultureInfo.InvariantCulture ) ), c );
				default:
					return true;
			}
		}

		static int LookupOrInt( TypedValue tv )
		{
			return tv.Raw is Lookup || tv.Raw is Lookups ? tv.GetLookupID() : Convert.ToInt32( tv.Raw, CultureInfo.InvariantCulture );
		}

		// Compares a stored value with the condition's value.
		internal static bool Compare( TypedValue value, SearchCondition c )
		{
			var wanted = c.TypedValue;
			var type = c.ConditionType;
			bool valueNull = value == null || value.IsNULL();
			if( wanted.IsNULL() )
				return type == MFConditionType.MFConditionTypeNotEqual ? !valueNull : type == MFConditionType.MFConditionTypeEqual ? valueNull : true;
			if( valueNull )
				return type == MFConditionType.MFConditionTypeNotEqual || type == MFConditionType.MFConditionTypeDoesNotContain
					|| type == MFConditionType.MFConditionTypeDoesNotStartWith || type == MFConditionType.MFConditionTypeDoesNotMatchWildcardPattern;
			if( value.Raw is Lookup || value.Raw is Lookups )
			{
				var items = value.GetValueAsLookups().Select( l => l.Item ).ToList();
				if( wanted.Raw is Lookup || wanted.Raw is Lookups || wanted.Raw is int )
				{
					var ids = wanted.Raw is int i ? new List<int> { i } : wanted.GetValueAsLookups().Select( l => l.Item ).ToList();
					bool hit = ids.Any( items.Contains );
					return type == MFConditionType.MFConditionTypeNotEqual ? !hit : hit;
				}
				return CompareText( value.DisplayValue, wanted.DisplayValue, type );
			}
			object a = value.Raw, b = wanted.Raw;
			if( a is string || b is string )
				return CompareText( value.DisplayValue, b is string s ? s : wanted.DisplayValue, type );
			try
			{
				if( a is DateTime da )
					return CompareValues( da, Convert.ToDateTime( b, CultureInfo.InvariantCulture ), type );
				if( a is bool ba )
					return CompareValues( ba ? 1 : 0, Convert.ToBoolean( b, CultureInfo.InvariantCulture ) ? 1 : 0, type );
				return CompareValues( Convert.ToDouble( a, CultureInfo.InvariantCulture ), Convert.ToDouble( b, CultureInfo.InvariantCulture ), type );
			}
			catch( Exception ex ) when( ex is FormatException || ex is InvalidCastException )
			{
				return CompareText( value.DisplayValue, wanted.DisplayValue, type );
			}
		}

		static bool CompareValues<T>( T a, T b, MFConditionType type ) where T : IComparable<T>
		{
			int r = a.CompareTo( b );
			switch( type )
			{
				case MFConditionType.MFConditionTypeNotEqual: return r != 0;
				case MFConditionType.MFConditionTypeGreaterThan: return r > 0;
				case MFConditionType.MFConditionTypeGreaterThanOrEqual: return r >= 0;
				case MFConditionType.MFConditionTypeLessThan: return r < 0;
				case MFConditionType.MFConditionTypeLessThanOrEqual: return r <= 0;
				default: return r == 0;
			}
		}

		static bool CompareText( string a, string b, MFConditionType type )
		{
			var cmp = StringComparison.OrdinalIgnoreCase;
			switch( type )
			{
				case MFConditionType.MFConditionTypeContains: return a.IndexOf( b, cmp ) >= 0;
				case MFConditionType.MFConditionTypeDoesNotContain: return a.IndexOf( b, cmp ) < 0;
				case MFConditionType.MFConditionTypeStartsWith: return a.StartsWith( b, cmp );
				case MFConditionType.MFConditionTypeDoesNotStartWith: return !a.StartsWith( b, cmp );
				case MFConditionType.MFConditionTypeMatchesWildcardPattern: return Wildcard( b ).IsMatch( a );
				case MFConditionType.MFConditionTypeDoesNotMatchWildcardPattern: return !Wildcard( b ).IsMatch( a );
				default: return CompareValues( a.ToUpperInvariant(), b.ToUpperInvariant(), type );
			}
		}

		static Regex Wildcard( string pattern )
		{
			return new Regex( "^" + Regex.Escape( pattern ).Replace( "\\*", ".*" ).Replace( "\\?", "." ) + "$", RegexOptions.IgnoreCase );
		}

		static bool MentionsDeleted( SearchConditions conditions )
		{
			return conditions.Any( c => c.Expression.Type == MFExpressionType.MFExpressionTypeStatusValue && c.Expression.DataStatusValueType == MFStatusType.MFStatusTypeDeleted );
		}

		// The latest version of each object the user may see that meets all conditions; deleted objects only when a condition asks for them.
		internal static ObjectSearchResults Run( Vault session, SearchConditions conditions, int maxResults )
		{
			var store = session.Store;
			var results = new ObjectSearchResults();
			int user = session.Info.UserID;
			bool deleted = MentionsDeleted( conditions );
			lock( store.Lock )
			{
				foreach( var r in store.Objects.Values.OrderBy( o => o.Type ).ThenBy( o => o.ID ) )
				{
					if( r.Deleted && !deleted || !store.Allows( r.Acl, user, MFObjectAccess.MFObjectAccessRead ) )
						continue;
					var v = r.Latest.CheckedOut && r.CheckedOutTo != user ? r.LatestCheckedIn : r.Latest;
					if( v == null || !Matches( session, r, v, conditions ) )
						continue;
					if( maxResults > 0 && results.Count >= maxResults )
					{
						results.MoreResults = true;
						break;
					}
					results.Add( -1, ObjectStore.Snapshot( session, r, v ) );
					results.scores[ r.Type + "-" + r.ID ] = Score( r, v, conditions );
				}
			}
			return results;
		}
	}

	public class VaultObjectSearchOperations : VaultOperationsBase
	{
		internal VaultObjectSearchOperations( Vault vault ) : base( vault ) { }

		public ObjectSearchResults SearchForObjectsByCondition( SearchCondition condition, bool sortResults )
		{
			var conditions = new SearchConditions();
			conditions.Add( -1, condition );
			return SearchForObjectsByConditions( conditions, MFSearchFlags.MFSearchFlagNone, sortResults );
		}

		public ObjectSearchResults SearchForObjectsByConditions( SearchConditions conditions, MFSearchFlags flags, bool sortResults )
		{
			return SearchForObjectsByConditionsEx( conditions, flags, sortResults, 500, 0 );
		}

		public ObjectSearchResults SearchForObjectsByConditionsEx( SearchConditions conditions, MFSearchFlags flags, bool sortResults, int maxResults = 500, int timeoutSeconds = 0 )
		{
			Store.ToString();
			var results = Search.Run( vault, conditions, maxResults );
			if( sortResults )
				results.SortByScore( true );
			return results;
		}
	}
}
