// Stand-in for the document server's COM API (MFilesAPI): reading and changing the metadata structure (object types, classes, property definitions, value lists and items, workflows, named ACLs).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MFilesAPI
{
	public class VaultObjectTypeOperations : VaultOperationsBase
	{
		internal VaultObjectTypeOperations( Vault vault ) : base( vault ) { }

		internal static ObjType Get( VaultStore s, int id )
		{
			ObjType ot;
			lock( s.Lock )
				if( !s.ObjTypes.TryGetValue( id, out ot ) )
					throw Errors.NotFoundError( "object type " + id );
			return ot.Clone();
		}

		// Value lists answer too, as object types that are not real ones.
		public ObjType GetObjectType( int id ) { return Get( Store, id ); }

		public ObjTypes GetObjectTypes()
		{
			var s = Store;
			var result = new ObjTypes();
			lock( s.Lock )
				result.AddRange( s.ObjTypes.Values.Where( t => t.RealObjectType ).Select( t => t.Clone() ) );
			return result;
		}

		public int GetObjectTypeIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemObjectType, alias ); }

		public int GetObjectTypeIDByGUID( string guid ) { return ByGuid( Store.ObjTypes.Values.Where( t => t.RealObjectType ), t => t.GUID, t => t.ID, guid, "object type" ); }

		internal static int ByGuid<T>( IEnumerable<T> items, Func<T, string> guidOf, Func<T, int> idOf, string guid, string what )
		{
			var item = items.FirstOrDefault( i => string.Equals( guidOf( i ).Trim( '{', '}' ), ( guid ?? "" ).Trim( '{', '}' ), StringComparison.OrdinalIgnoreCase ) );
			if( item == null )
				throw Errors.NotFoundError( what + " " + guid );
			return idOf( item );
		}
	}

	public class VaultValueListOperations : VaultOperationsBase
	{
		internal VaultValueListOperations( Vault vault ) : base( vault ) { }

		// Value lists are the object types and the plain lists alike.
		public ObjType GetValueList( int id ) { return VaultObjectTypeOperations.Get( Store, id ); }

		public ObjTypes GetValueLists()
		{
			var s = Store;
			var result = new ObjTypes();
			lock( s.Lock )
				result.AddRange( s.ObjTypes.Values.Select( t => t.Clone() ) );
			return result;
		}

		public int GetValueListIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemValueList, alias ); }

		// The stand-in has no external databases: the lists are always current.
		public void RefreshExternalValueList( int valueList, MFExternalDBRefreshType refreshType ) { GetValueList( valueList ); }
	}

	public class VaultValueListItemOperations : VaultOperationsBase
	{
		internal VaultValueListItemOperations( Vault vault ) : base( vault ) { }

		// The items of a list: classes, users, groups, workflows and states come from the structure, objects from the vault, other lists from their own items.
		internal static IEnumerable<ValueListItem> Items( VaultStore s, int valueList )
		{
			switch( valueList )
			{
				case (int)MFBuiltInValueList.MFBuiltInValueListClasses:
					return s.Classes.Values.Select( c => new ValueListItem { ID = c.ID, ValueListID = valueList, Name = c.Name, ItemGUID = c.GUID, HasOwner = true, OwnerID = c.ObjectType } );
				case (int)MFBuiltInValueList.MFBuiltInValueListUsers:
					return s.Users.Values.Select( u => new ValueListItem { ID = u.ID, ValueListID = valueList, Name = s.UserName( u.ID ), Deleted = !u.Enabled } );
				case (int)MFBuiltInValueList.MFBuiltInValueListUserGroups:
					return s.Groups.Values.Select( g => new ValueListItem { ID = g.ID, ValueListID = valueList, Name = g.Name } );
				case (int)MFBuiltInValueList.MFBuiltInValueListWorkflows:
					return s.Workflows.Values.Select( w => new ValueListItem { ID = w.ID, ValueListID = valueList, Name = w.Name, ItemGUID = w.GUID } );
				case (int)MFBuiltInValueList.MFBuiltInValueListStates:
					return s.States.Values.Select( x => new ValueListItem { ID = x.ID, ValueListID = valueList, Name = x.Name, HasOwner = true, OwnerID = x.Workflow } );
			}
			ObjType ot;
			if( !s.ObjTypes.TryGetValue( valueList, out ot ) )
				throw Errors.NotFoundError( "value list " + valueList );
			if( ot.RealObjectType )
				return s.Objects.Values.Where( o => o.Type == valueList ).Select( o => new ValueListItem
				{
					ID = o.ID, ValueListID = valueList, Name = o.Latest.Properties.SearchForPropertyEx( 0, true )?.TypedValue.DisplayValue ?? "", ItemGUID = o.Guid, Deleted = o.Deleted
				} );
			return s.ValueListItems[ valueList ];
		}

		public ValueListItem GetValueListItemByID( int valueList, int id )
		{
			var s = Store;
			lock( s.Lock )
			{
				var item = Items( s, valueList ).FirstOrDefault( i => i.ID == id );
				if( item == null )
					throw Errors.NotFoundError( "value list item " + valueList + "-" + id );
				return item.Clone();
			}
		}

		public ValueListItem GetValueListItemByIDEx2( ObjID objID, bool allowDeleted ) { return GetValueListItemByID( objID.Type, objID.ID ); }

		public ValueListItems GetValueListItems( int valueList, bool updateFromServer = false, MFExternalDBRefreshType refreshType = MFExternalDBRefreshType.MFExternalDBRefreshTypeNone )
		{
			var s = Store;
			var result = new ValueListItems();
			lock( s.Lock )
				result.AddRange( Items( s, valueList ).Where( i => !i.Deleted ).Select( i => i.Clone() ) );
			return result;
		}

		public ValueListItemSearchResults SearchForValueListItems( int valueList, SearchConditions conditions, bool updateFromServer, MFExternalDBRefreshType refreshType )
		{
			return SearchForValueListItemsEx2( valueList, conditions, updateFromServer, refreshType, false, 0, 0 );
		}

		// Conditions on the items' name, owner, deletion and ID; without a deletion condition, deleted items are left out.
		public ValueListItemSearchResults SearchForValueListItemsEx2( int valueList, SearchConditions conditions, bool updateFromServer, MFExternalDBRefreshType refreshType,
			bool replaceCurrentUserWithCallersIdentity, int maxResults, int timeoutSeconds )
		{
			var s = Store;
			var result = new ValueListItemSearchResults();
			bool deletedAsked = conditions.Any( c => c.Expression.Type == MFExpressionType.MFExpressionTypeValueListItem && c.Expression.DataValueListItemPropertyDef == MFValueListItemPropertyDef.MFValueListItemPropertyDefDeleted );
			lock( s.Lock )
				foreach( var item in Items( s, valueList ) )
				{
					if( item.Deleted && !deletedAsked || !conditions.All( c => Matches( item, c ) ) )
						continue;
					if( maxResults > 0 && result.Count >= maxResults )
					{
						result.MoreResults = true;
						break;
					}
					result.Add( -1, item.Clone() );
				}
			return result;
		}

		static bool Matches( ValueListItem item, SearchCondition c )
		{
			if( c.Expression.Type != MFExpressionType.MFExpressionTypeValueListItem )
				return true;
			TypedValue value;
			switch( c.Expression.DataValueListItemPropertyDef )
			{
				case MFValueListItemPropertyDef.MFValueListItemPropertyDefName: value = new TypedValue( MFDataType.MFDatatypeText, item.Name ); break;
				case MFValueListItemPropertyDef.MFValueListItemPropertyDefOwner: value = new TypedValue( MFDataType.MFDatatypeLookup, item.OwnerID ); break;
				case MFValueListItemPropertyDef.MFValueListItemPropertyDefDeleted: value = new TypedValue( MFDataType.MFDatatypeBoolean, item.Deleted ); break;
				default: value = new TypedValue( MFDataType.MFDatatypeText, item.DisplayID ); break;
			}
			return Search.Compare( value, c );
		}

		List<ValueListItem> Own( VaultStore s, int valueList )
		{
			List<ValueListItem> items;
			if( !s.ValueListItems.TryGetValue( valueList, out items ) )
				throw Errors.Error( Errors.NotSupported, "The items of this list are not edited as value list items." );
			if( !vault.Info.FullControl )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			return items;
		}

		public ValueListItem AddValueListItem( int valueList, ValueListItem item, bool adminOperation )
		{
			var s = Store;
			lock( s.Lock )
			{
				var items = Own( s, valueList );
				var added = item.Clone();
				added.ID = s.NextId();
				added.ValueListID = valueList;
				added.ItemGUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
				items.Add( added );
				return added.Clone();
			}
		}

		public void UpdateValueListItem( ValueListItem item )
		{
			var s = Store;
			lock( s.Lock )
			{
				var items = Own( s, item.ValueListID );
				int i = items.FindIndex( x => x.ID == item.ID );
				if( i < 0 )
					throw Errors.NotFoundError( "value list item " + item.ValueListID + "-" + item.ID );
				items[ i ] = item.Clone();
			}
		}

		public void RemoveValueListItemEx( ObjID objID )
		{
			var s = Store;
			lock( s.Lock )
			{
				var item = Own( s, objID.Type ).FirstOrDefault( x => x.ID == objID.ID );
				if( item == null )
					throw Errors.NotFoundError( "value list item " + objID );
				item.Deleted = true;
			}
		}
	}

	public class VaultClassOperations : VaultOperationsBase
	{
		internal VaultClassOperations( Vault vault ) : base( vault ) { }

		public ObjectClass GetObjectClass( int id )
		{
			var s = Store;
			ObjectClass oc;
			lock( s.Lock )
				if( !s.Classes.TryGetValue( id, out oc ) )
					throw Errors.NotFoundError( "class " + id );
			return oc.Clone();
		}

		public ObjectClasses GetObjectClasses( int objectType )
		{
			var s = Store;
			var result = new ObjectClasses();
			lock( s.Lock )
				result.AddRange( s.Classes.Values.Where( c => c.ObjectType == objectType ).Select( c => c.Clone() ) );
			return result;
		}

		public ObjectClasses GetAllObjectClasses()
		{
			var s = Store;
			var result = new ObjectClasses();
			lock( s.Lock )
				result.AddRange( s.Classes.Values.Select( c => c.Clone() ) );
			return result;
		}

		public int GetObjectClassIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemClass, alias ); }

		public int GetObjectClassIDByGUID( string guid ) { return VaultObjectTypeOperations.ByGuid( Store.Classes.Values, c => c.GUID, c => c.ID, guid, "class" ); }
	}

	public class VaultClassGroupOperations : VaultOperationsBase
	{
		internal VaultClassGroupOperations( Vault vault ) : base( vault ) { }

		// The groups that hold classes of the object type.
		public ClassGroups GetClassGroups( int objectType )
		{
			var s = Store;
			var result = new ClassGroups();
			lock( s.Lock )
				foreach( var g in s.ClassGroups.Values )
				{
					var members = g.Members.Where( id => s.Classes.TryGetValue( id, out var c ) && c.ObjectType == objectType ).ToList();
					if( members.Count == 0 )
						continue;
					var copy = new ClassGroup { ID = g.ID, Name = g.Name };
					copy.Members.AddRange( members );
					result.Add( -1, copy );
				}
			return result;
		}
	}

	public class VaultPropertyDefOperations : VaultOperationsBase
	{
		internal VaultPropertyDefOperations( Vault vault ) : base( vault ) { }

		public PropertyDef GetPropertyDef( int id )
		{
			var s = Store;
			PropertyDef pd;
			lock( s.Lock )
				if( !s.PropertyDefs.TryGetValue( id, out pd ) )
					throw Errors.NotFoundError( "property definition " + id );
			return pd.Clone();
		}

		public PropertyDefs GetPropertyDefs()
		{
			var s = Store;
			var result = new PropertyDefs();
			lock( s.Lock )
				result.AddRange( s.PropertyDefs.Values.Select( p => p.Clone() ) );
			return result;
		}

		public int GetPropertyDefIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemPropertyDef, alias ); }

		public int GetPropertyDefIDByGUID( string guid ) { return VaultObjectTypeOperations.ByGuid( Store.PropertyDefs.Values, p => p.GUID, p => p.ID, guid, "property definition" ); }
	}

	public class VaultWorkflowOperations : VaultOperationsBase
	{
		internal VaultWorkflowOperations( Vault vault ) : base( vault ) { }

		public Workflow GetWorkflowForClient( int id, bool updateFromServer )
		{
			var s = Store;
			Workflow w;
			lock( s.Lock )
				if( !s.Workflows.TryGetValue( id, out w ) )
					throw Errors.NotFoundError( "workflow " + id );
			return new Workflow { ID = w.ID, Name = w.Name, Alias = w.Alias, GUID = w.GUID, ObjectClass = w.ObjectClass };
		}

		public Workflows GetWorkflowsForClient( bool updateFromServer )
		{
			var result = new Workflows();
			foreach( int id in Store.Workflows.Keys.ToList() )
				result.Add( -1, GetWorkflowForClient( id, updateFromServer ) );
			return result;
		}

		public ValueListItems GetWorkflowsAsValueListItems( bool updateFromServer ) { return vault.ValueListItemOperations.GetValueListItems( (int)MFBuiltInValueList.MFBuiltInValueListWorkflows ); }

		public int GetWorkflowIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemWorkflow, alias ); }
		public int GetWorkflowStateIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemState, alias ); }
		public int GetWorkflowStateTransitionIDByAlias( string alias ) { return Store.AliasToID( MFMetadataStructureItem.MFMetadataStructureItemStateTransition, alias ); }
		public int GetWorkflowIDByGUID( string guid ) { return VaultObjectTypeOperations.ByGuid( Store.Workflows.Values, w => w.GUID, w => w.ID, guid, "workflow" ); }
		public int GetWorkflowStateIDByGUID( string guid ) { return VaultObjectTypeOperations.ByGuid( Store.States.Values, x => x.GUID, x => x.ID, guid, "state" ); }

		// The states of the workflow; from a current state, only those that a transition leads to (and the current one) are selectable.
		public States GetWorkflowStates( int workflow, TypedValue currentState ) { return GetWorkflowStatesEx( workflow, currentState, null ); }

		public States GetWorkflowStatesEx( int workflow, TypedValue currentState, ObjVer objVer )
		{
			var s = Store;
			var result = new States();
			lock( s.Lock )
			{
				int from = currentState == null || currentState.IsNULL() ? 0 : currentState.GetLookupID();
				foreach( var st in s.States.Values.Where( x => x.Workflow == workflow ) )
					result.Add( -1, new State
					{
						ID = st.ID, Name = st.Name, Workflow = workflow,
						Selectable = from == 0 || st.ID == from || vault.Info.FullControl || s.Transitions.Values.Any( t => t.FromState == from && t.ToState == st.ID )
					} );
			}
			return result;
		}

		public StateTransitionsForClient GetWorkflowStateTransitions( int workflow, TypedValue currentState ) { return GetWorkflowStateTransitionsEx( workflow, currentState, null ); }

		public StateTransitionsForClient GetWorkflowStateTransitionsEx( int workflow, TypedValue currentState, ObjVer objVer )
		{
			var s = Store;
			var result = new StateTransitionsForClient();
			lock( s.Lock )
			{
				int from = currentState == null || currentState.IsNULL() ? 0 : currentState.GetLookupID();
				foreach( var t in s.Transitions.Values.Where( t => t.FromState == from && s.States.TryGetValue( t.ToState, out var to ) && to.Workflow == workflow ) )
					result.Add( -1, new StateTransitionForClient { ID = t.ID, Name = t.Name, FromState = t.FromState, ToState = t.ToState } );
			}
			return result;
		}

		public string GetWorkflowStateTransitionsAsJSON( int workflow, TypedValue currentState, ObjVer objVer )
		{
			var transitions = GetWorkflowStateTransitionsEx( workflow, currentState, objVer )
				.Select( t => new { fromState = t.FromState ?? 0, id = t.ID ?? 0, name = t.Name, selectable = t.Selectable, selectableFlagAffectedByPseudoUsers = false, toState = t.ToState } );
			return JsonConvert.SerializeObject( new { transitions } );
		}

		public SignatureSettings GetStateTransitionSignatureSettingsByID( int transition )
		{
			var s = Store;
			StateTransition t;
			lock( s.Lock )
				if( !s.Transitions.TryGetValue( transition, out t ) )
					throw Errors.NotFoundError( "state transition " + transition );
			if( t.SignatureMeaning == null )
				throw Errors.NotFoundError( "signature settings of state transition " + transition );
			return new SignatureSettings { Meaning = t.SignatureMeaning, Reason = t.SignatureReason ?? "" };
		}

		// The settings of the transition between two states.
		public SignatureSettings GetStateTransitionSignatureSettings( int fromState, int toState )
		{
			var t = Store.Transitions.Values.FirstOrDefault( x => x.FromState == fromState && x.ToState == toState );
			if( t == null )
				throw Errors.NotFoundError( "state transition " + fromState + "->" + toState );
			return GetStateTransitionSignatureSettingsByID( t.ID );
		}
	}

	public class VaultNamedACLOperations : VaultOperationsBase
	{
		internal VaultNamedACLOperations( Vault vault ) : base( vault ) { }

		public NamedACL GetNamedACL( int id )
		{
			var s = Store;
			NamedACL a;
			lock( s.Lock )
				if( !s.NamedACLs.TryGetValue( id, out a ) )
					throw Errors.NotFoundError( "named access control list " + id );
			return new NamedACL { ID = a.ID, Name = a.Name, Alias = a.Alias, AccessControlList = a.AccessControlList.Clone() };
		}

		public NamedACLs GetNamedACLs()
		{
			var result = new NamedACLs();
			foreach( int id in Store.NamedACLs.Keys.ToList() )
				result.Add( -1, GetNamedACL( id ) );
			return result;
		}

		public int GetNamedACLIDByAlias( string alias )
		{
			var a = Store.NamedACLs.Values.FirstOrDefault( x => x.Alias.Split( ';' ).Any( y => string.Equals( y.Trim(), alias, StringComparison.OrdinalIgnoreCase ) ) );
			return a == null ? -1 : a.ID;
		}
	}
}
