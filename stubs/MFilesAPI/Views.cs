// Stand-in for the document server's COM API (MFilesAPI): views, folder paths and folder contents (view folders, property folders, search results), and the folder UI state.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MFilesAPI
{
	[Serializable]
	public class View
	{
		internal int Owner;

		public int ID { get; set; }
		public string Name { get; set; } = "";
		public bool Common { get; set; }
		public int Parent { get; set; }
		public bool HasParent { get { return Parent > 0; } }
		public bool Visible { get; set; } = true;
		public MFViewType ViewType { get; set; }
		public SearchConditions SearchConditions { get; set; } = new SearchConditions();
		public ExpressionExs Levels { get; set; } = new ExpressionExs();
		public ViewLocation ViewLocation { get; set; } = new ViewLocation();

		internal View Clone() { return (View)MemberwiseClone(); }
	}

	[Serializable] public class ViewClass : View { }

	[Serializable]
	public class ViewLocation
	{
		public bool Overlapping { get; set; }
		public TypedValue OverlappedFolder { get; set; } = new TypedValue();
		public FolderDefs ParentFolder { get; set; } = new FolderDefs();
	}

	[Serializable]
	public class FolderDef : ICloneable
	{
		public MFFolderDefType FolderDefType { get; private set; }
		public int View { get; private set; }
		public int TraditionalFolder { get; private set; }
		public TypedValue PropertyFolder { get; private set; }
		public ExternalViewID ExternalFolder { get; private set; }
		internal SearchDef SearchDef { get; private set; }

		public void SetView( int view ) { FolderDefType = MFFolderDefType.MFFolderDefTypeViewFolder; View = view; }
		public void SetTraditionalFolder( int folder ) { FolderDefType = MFFolderDefType.MFFolderDefTypeTraditionalFolder; TraditionalFolder = folder; }
		public void SetPropertyFolder( TypedValue value ) { FolderDefType = MFFolderDefType.MFFolderDefTypePropertyFolder; PropertyFolder = value; }
		public void SetSearchDef( SearchDef searchDef ) { FolderDefType = MFFolderDefType.MFFolderDefTypeSearchResults; SearchDef = searchDef; }

		public void SetExternalView( string externalRepositoryName, string id )
		{
			FolderDefType = MFFolderDefType.MFFolderDefTypeExternalView;
			ExternalFolder = new ExternalViewID { ExternalRepositoryName = externalRepositoryName, ID = id };
		}

		object ICloneable.Clone()
		{
			var c = (FolderDef)MemberwiseClone();
			c.PropertyFolder = PropertyFolder?.Clone();
			return c;
		}
	}

	[Serializable] public class FolderDefClass : FolderDef { }

	[Serializable]
	public class ExternalView
	{
		public string ID { get; internal set; }
		public string DisplayName { get; internal set; }
		public string ExternalRepositoryName { get; internal set; }
		public string IconID { get; internal set; }
		public ObjectVersion ObjectData { get; internal set; }
	}

	[Serializable]
	public class FolderContentItem
	{
		public MFFolderContentItemType FolderContentItemType { get; internal set; }
		public View View { get; internal set; }
		public TypedValue PropertyFolder { get; internal set; }
		public Lookup TraditionalFolder { get; internal set; }
		public ObjectVersion ObjectVersion { get; internal set; }
		public ExternalView ExternalView { get; internal set; }
	}

	[Serializable]
	public class FolderData
	{
		public MFFolderDefType FolderType { get; internal set; }
		public View View { get; internal set; }
		public ExternalView ExternalView { get; internal set; }
		public FolderDefs FolderLocation { get; internal set; } = new FolderDefs();
	}

	[Serializable]
	public class FolderListingColumn
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		public int Position { get; set; }
		public int Width { get; set; } = 150;
		public bool Visible { get; set; } = true;
		public MFFolderListingColumnFlags Flags { get; set; }
	}

	[Serializable]
	public class FolderListingColumnSorting
	{
		public int ID { get; set; }
		public int Index { get; set; }
		public bool SortAscending { get; set; } = true;
	}

	[Serializable] public class FolderListingColumnSortingClass : FolderListingColumnSorting { }

	[Serializable]
	public class FolderListingUIState
	{
		public FolderListingColumns Columns { get; set; } = new FolderListingColumns();
		public FolderListingColumnSortings ColumnSortings { get; set; } = new FolderListingColumnSortings();
	}

	[Serializable]
	public class FolderUIState
	{
		public bool ShowBottomPaneBar { get; set; } = true;
		public bool ShowRightPaneBar { get; set; } = true;
		public bool BottomPaneBarMinimized { get; set; }
		public bool RightPaneBarMinimized { get; set; }
		public bool MetadataEditorInRightPane { get; set; } = true;
		public bool HitHighlightingEnabled { get; set; } = true;
		public int RelativeBottomPaneHeight { get; set; } = 30;
		public int RelativeRightPaneWidth { get; set; } = 30;
		public FolderListingUIState ListingUIState { get; set; } = new FolderListingUIState();

		// The default listing: name, then the last modification, sorted by name.
		internal static FolderUIState Default()
		{
			var state = new FolderUIState();
			state.ListingUIState.Columns.Add( -1, new FolderListingColumn { ID = 0, Name = "Name", Position = 0, Width = 300 } );
			state.ListingUIState.Columns.Add( -1, new FolderListingColumn { ID = 21, Name = "Last modified", Position = 1 } );
			state.ListingUIState.ColumnSortings.Add( -1, new FolderListingColumnSorting { ID = 0, Index = 0 } );
			return state;
		}

		// A deep copy; JSON cannot rebuild the 1-based collections.
		internal FolderUIState Copy()
		{
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using( var buffer = new System.IO.MemoryStream() )
			{
				formatter.Serialize( buffer, this );
				buffer.Position = 0;
				return (FolderUIState)formatter.Deserialize( buffer );
			}
		}
	}

	public class VaultViewOperations : VaultOperationsBase
	{
		internal VaultViewOperations( Vault vault ) : base( vault ) { }

		static readonly MFBuiltInView[] builtIn =
		{
			MFBuiltInView.MFBuiltInViewCheckedOutToCurrentUser, MFBuiltInView.MFBuiltInViewRecentlyAccessedByMe, MFBuiltInView.MFBuiltInViewAssignedToMe,
			MFBuiltInView.MFBuiltInViewFavorites, MFBuiltInView.MFBuiltInViewInbox
		};

		static string BuiltInName( MFBuiltInView v )
		{
			switch( v )
			{
				case MFBuiltInView.MFBuiltInViewCheckedOutToCurrentUser: return "Checked Out to Me";
				case MFBuiltInView.MFBuiltInViewRecentlyAccessedByMe: return "Recently Accessed by Me";
				case MFBuiltInView.MFBuiltInViewAssignedToMe: return "Assigned to Me";
				case MFBuiltInView.MFBuiltInViewFavorites: return "Favorites";
				default: return "Inbox";
			}
		}

		bool Sees( View v ) { return v.Common || v.Owner == UserID; }

		public View GetView( int id )
		{
			if( builtIn.Contains( (MFBuiltInView)id ) )
				return new View { ID = id, Name = BuiltInName( (MFBuiltInView)id ), Common = true };
			var s = Store;
			View v;
			lock( s.Lock )
				if( !s.Views.TryGetValue( id, out v ) || !Sees( v ) )
					throw Errors.NotFoundError( "view " + id );
			return v.Clone();
		}

		public View GetBuiltInView( MFBuiltInView view ) { return GetView( (int)view ); }

		public Views GetViews( MFViewCategory category )
		{
			var s = Store;
			var result = new Views();
			lock( s.Lock )
				result.AddRange( s.Views.Values.Where( v => Sees( v ) && ( category == MFViewCategory.MFViewCategoryAll || ( category == MFViewCategory.MFViewCategoryCommon ) == v.Common ) ).Select( v => v.Clone() ) );
			return result;
		}

		public View AddView( View view )
		{
			var s = Store;
			if( view.Common && !vault.Info.CanManageCommonViews )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			lock( s.Lock )
			{
				var added = view.Clone();
				added.ID = s.NextId();
				added.Owner = UserID;
				s.Views[ added.ID ] = added;
				return added.Clone();
			}
		}

		public View UpdateView( View view )
		{
			var s = Store;
			lock( s.Lock )
			{
				View old;
				if( !s.Views.TryGetValue( view.ID, out old ) || !Sees( old ) )
					throw Errors.NotFoundError( "view " + view.ID );
				if( old.Owner != UserID && !vault.Info.CanManageCommonViews )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				var updated = view.Clone();
				updated.Owner = old.Owner;
				s.Views[ view.ID ] = updated;
				return updated.Clone();
			}
		}

		public void RemoveView( int id )
		{
			var s = Store;
			lock( s.Lock )
			{
				View old;
				if( !s.Views.TryGetValue( id, out old ) || !Sees( old ) )
					throw Errors.NotFoundError( "view " + id );
				if( old.Owner != UserID && !vault.Info.CanManageCommonViews )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				s.Views.Remove( id );
			}
		}

		public FolderData GetFolder( FolderID folderID )
		{
			if( folderID.FolderType == MFFolderDefType.MFFolderDefTypeExternalView )
				return new FolderData { FolderType = folderID.FolderType, ExternalView = Repositories.View( Store, folderID.ExternalViewID.ExternalRepositoryName, folderID.ExternalViewID.ID ) };
			var view = GetView( folderID.ViewID );
			var data = new FolderData { FolderType = MFFolderDefType.MFFolderDefTypeViewFolder, View = view };
			var def = new FolderDef();
			def.SetView( view.ID );
			data.FolderLocation.Add( -1, def );
			return data;
		}

		// Objects seen in a built-in view, by what the server knows of the user.
		bool InBuiltIn( MFBuiltInView view, ObjectRecord r )
		{
			switch( view )
			{
				case MFBuiltInView.MFBuiltInViewCheckedOutToCurrentUser: return r.CheckedOutTo == UserID;
				case MFBuiltInView.MFBuiltInViewRecentlyAccessedByMe: return r.AccessedBy.ContainsKey( UserID );
				case MFBuiltInView.MFBuiltInViewFavorites: return r.FavoriteOf.Contains( UserID );
				default:
					var v = r.Latest;
					var assigned = v.Properties.SearchForPropertyEx( 44, true );
					var done = v.Properties.SearchForPropertyEx( 45, true );
					return assigned != null && assigned.TypedValue.GetValueAsLookups().GetLookupIndexByItem( UserID ) > 0
						&& ( done == null || done.TypedValue.GetValueAsLookups().GetLookupIndexByItem( UserID ) < 0 );
			}
		}

		// The conditions that the path puts on objects, and the grouping level reached (null when the path ends in a grouping level).
		SearchConditions PathConditions( FolderDefs path, out View view, out ExpressionEx nextLevel )
		{
			var conditions = new SearchConditions();
			view = null;
			nextLevel = null;
			int level = 0;
			foreach( var def in path )
			{
				switch( def.FolderDefType )
				{
					case MFFolderDefType.MFFolderDefTypeViewFolder:
						view = GetView( def.View );
						conditions.AddRange( view.SearchConditions );
						level = 0;
						break;
					case MFFolderDefType.MFFolderDefTypePropertyFolder:
						if( view == null || level >= view.Levels.Count )
							throw Errors.NotFoundError( "property folder" );
						var sc = new SearchCondition { Expression = view.Levels[ level + 1 ].Expression, TypedValue = def.PropertyFolder };
						conditions.Add( -1, sc );
						level++;
						break;
					case MFFolderDefType.MFFolderDefTypeSearchResults:
						conditions.AddRange( def.SearchDef.Conditions );
						view = null;
						break;
					case MFFolderDefType.MFFolderDefTypeTraditionalFolder:
						throw Errors.NotFoundError( "traditional folder " + def.TraditionalFolder );
					default:
						throw Errors.NotFoundError( "external view " + def.ExternalFolder?.ID );
				}
			}
			if( view != null && level < view.Levels.Count )
				nextLevel = view.Levels[ level + 1 ];
			return conditions;
		}

		public FolderContentItems GetFolderContents( FolderDefs folderDefs )
		{
			var s = Store;
			var result = new FolderContentItems();
			if( folderDefs == null || folderDefs.Count == 0 )
			{
				lock( s.Lock )
				{
					foreach( var v in s.Views.Values.Where( v => Sees( v ) && !v.HasParent ).OrderBy( v => v.Name ) )
						result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeViewFolder, View = v.Clone() } );
					foreach( var r in s.Repositories )
						result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeExternalView, ExternalView = Repositories.View( s, r.ID, "" ) } );
				}
				return result;
			}
			if( folderDefs[ folderDefs.Count ].FolderDefType == MFFolderDefType.MFFolderDefTypeExternalView )
				return Repositories.Contents( s, UserID, folderDefs[ folderDefs.Count ].ExternalFolder );
			View view;
			ExpressionEx nextLevel;
			var conditions = PathConditions( folderDefs, out view, out nextLevel );
			var last = folderDefs[ folderDefs.Count ];
			if( view != null && last.FolderDefType == MFFolderDefType.MFFolderDefTypeViewFolder )
				lock( s.Lock )
					foreach( var sub in s.Views.Values.Where( v => Sees( v ) && v.Parent == view.ID ).OrderBy( v => v.Name ) )
						result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeViewFolder, View = sub.Clone() } );
			var found = vault.ObjectSearchOperations.SearchForObjectsByConditionsEx( conditions, MFSearchFlags.MFSearchFlagNone, false, 0 );
			var objects = found.AsEnumerable();
			if( view != null && builtIn.Contains( (MFBuiltInView)view.ID ) )
				lock( s.Lock )
					objects = objects.Where( o => InBuiltIn( (MFBuiltInView)view.ID, s.Objects[ VaultStore.Key( o.ObjVer.Type, o.ObjVer.ID ) ] ) ).ToList();
			if( nextLevel != null )
			{
				var values = new Dictionary<string, TypedValue>();
				foreach( var o in objects )
				{
					var tv = LevelValue( o, nextLevel.Expression );
					foreach( var single in Split( tv ) )
						if( !values.ContainsKey( single.Serialized() ) )
							values[ single.Serialized() ] = single;
				}
				foreach( var tv in values.Values.OrderBy( v => v.DisplayValue ) )
					result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypePropertyFolder, PropertyFolder = tv } );
				return result;
			}
			foreach( var o in objects )
				result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeObjectVersion, ObjectVersion = o } );
			result.MoreResults = found.MoreResults;
			return result;
		}

		TypedValue LevelValue( ObjectVersion o, Expression e )
		{
			if( e.Type == MFExpressionType.MFExpressionTypeStatusValue && e.DataStatusValueType == MFStatusType.MFStatusTypeObjectTypeID )
				return new TypedValue( MFDataType.MFDatatypeLookup, o.ObjVer.Type );
			var pv = o.BaseProperties.SearchForPropertyEx( e.DataPropertyValuePropertyDef, true );
			return pv == null ? new TypedValue() : pv.TypedValue;
		}

		static IEnumerable<TypedValue> Split( TypedValue tv )
		{
			if( tv.DataType == MFDataType.MFDatatypeMultiSelectLookup )
				return tv.GetValueAsLookups().Select( l => { var single = new TypedValue(); single.SetValueToLookup( l ); return single; } );
			return new[] { tv };
		}

		// The values a new object gets from the property folders of the path.
		public PropertyValues GetPropertyValuesOfFolder( FolderDefs folderDefs, int objectType )
		{
			View view;
			ExpressionEx nextLevel;
			var result = new PropertyValues();
			foreach( var sc in PathConditions( folderDefs, out view, out nextLevel ) )
				if( sc.Expression.Type == MFExpressionType.MFExpressionTypePropertyValue && sc.ConditionType == MFConditionType.MFConditionTypeEqual && !sc.TypedValue.IsNULL() )
					result.Set( new PropertyValue { PropertyDef = sc.Expression.DataPropertyValuePropertyDef, TypedValue = sc.TypedValue.Clone() } );
			return result;
		}

		public string GetMFilesURLForView( int view, TypedValues propertyFolders, bool useViewPath )
		{
			GetView( view );
			return "m-files://view/" + Store.Guid.Trim( '{', '}' ) + "/" + view + ( propertyFolders == null ? "" : string.Concat( propertyFolders.Select( tv => "/" + Uri.EscapeDataString( tv.Serialized() ) ) ) );
		}

		// A repository's icon: a blank PNG of the asked size from the plain stand-in of the server's renderer (Renderers.cs).
		public byte[] GetIconAsBytes( string externalRepositoryName, string iconID, int size )
		{
			Repositories.Find( Store, externalRepositoryName );
			return Renderers.Image( size, size, System.Drawing.Imaging.ImageFormat.Png );
		}

		string Key( FolderDefs folderDefs )
		{
			return UserID + "|" + JsonConvert.SerializeObject( folderDefs.Select( d => new { d.FolderDefType, d.View, d.TraditionalFolder, Value = d.PropertyFolder?.Serialized() } ) );
		}

		FolderUIState Get( string key )
		{
			var s = Store;
			lock( s.Lock )
			{
				FolderUIState state;
				return s.UIStates.TryGetValue( key, out state ) ? state.Copy() : FolderUIState.Default();
			}
		}

		void Put( string key, FolderUIState state )
		{
			var s = Store;
			lock( s.Lock )
				if( state == null )
					s.UIStates.Remove( key );
				else
					s.UIStates[ key ] = state.Copy();
		}

		public FolderUIState GetFolderUIStateForFolder( bool commonSettings, FolderDefs folderDefs, bool updateFromServer ) { return Get( Key( folderDefs ) ); }
		public FolderUIState GetFolderUIStateForSpecialLocation( bool commonSettings, MFFolderUIStateLocationType location ) { return Get( UserID + "|" + location ); }
		public void SaveFolderUIStateForFolder( bool commonSettings, bool allUsers, FolderDefs folderDefs, bool updateFromServer, FolderUIState state ) { Put( Key( folderDefs ), state ); }
		public void SaveFolderUIStateForSpecialLocation( bool commonSettings, bool allUsers, MFFolderUIStateLocationType location, FolderUIState state ) { Put( UserID + "|" + location, state ); }

		public FolderUIState ResetFolderUIStateForFolder( bool commonSettings, bool allUsers, FolderDefs folderDefs, bool updateFromServer )
		{
			Put( Key( folderDefs ), null );
			return Get( Key( folderDefs ) );
		}

		public FolderUIState ResetFolderUIStateForSpecialLocation( bool commonSettings, bool allUsers, MFFolderUIStateLocationType location )
		{
			Put( UserID + "|" + location, null );
			return Get( UserID + "|" + location );
		}
	}
}
