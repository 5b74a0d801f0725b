// Stand-in for the document server's COM API (MFilesAPI): property operations (read and set properties, version comments, workflow states, metadata for embedding in files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MFilesAPI
{
	public class VaultObjectPropertyOperations : VaultOperationsBase
	{
		internal VaultObjectPropertyOperations( Vault vault ) : base( vault ) { }

		// A workflow without a state starts in the workflow's first state.
		internal static void EnterFirstState( VaultStore s, PropertyValues props )
		{
			var wf = props.SearchForPropertyEx( 38, true );
			var state = props.SearchForPropertyEx( 39, true );
			if( wf == null || wf.TypedValue.IsNULL() || state != null && !state.TypedValue.IsNULL() )
				return;
			var first = s.States.Values.FirstOrDefault( x => x.Workflow == wf.TypedValue.GetLookupID() );
			if( first != null )
				props.Set( new PropertyValue { PropertyDef = 39, TypedValue = new TypedValue( MFDataType.MFDatatypeLookup, first.ID ) } );
		}

		// Checks the values against the property definitions before they are stored.
		static void Validate( VaultStore s, PropertyValue pv )
		{
			PropertyDef pd;
			if( !s.PropertyDefs.TryGetValue( pv.PropertyDef, out pd ) )
				throw Errors.NotFoundError( "property definition " + pv.PropertyDef );
			if( pd.DataType != pv.TypedValue.DataType && !pv.TypedValue.IsUninitialized()
				&& !( pd.DataType == MFDataType.MFDatatypeMultiLineText && pv.TypedValue.DataType == MFDataType.MFDatatypeText ) )
				throw Errors.Error( Errors.InvalidArgument, "The value of \"" + pd.Name + "\" has the wrong data type." );
			if( pv.PropertyDef == 100 && !pv.TypedValue.IsNULL() && !s.Classes.ContainsKey( pv.TypedValue.GetLookupID() ) )
				throw Errors.NotFoundError( "class " + pv.TypedValue.GetLookupID() );
		}

		static readonly int[] serverMaintained = { 20, 21, 23, 25, 27 };

		void Apply( VersionRecord v, IEnumerable<PropertyValue> values, bool replaceAll )
		{
			var s = Store;
			foreach( var pv in values )
				Validate( s, pv );
			if( replaceAll )
				foreach( var old in v.Properties.ToList() )
					if( !serverMaintained.Contains( old.PropertyDef ) && !values.Any( x => x.PropertyDef == old.PropertyDef ) )
						v.Properties.Remove( v.Properties.IndexOf( old.PropertyDef ) );
			foreach( var pv in values.Where( x => !serverMaintained.Contains( x.PropertyDef ) ) )
			{
				if( pv.PropertyDef == 22 )
					v.SingleFile = pv.TypedValue.Raw is bool b && b;
				v.Properties.Set( pv );
			}
			EnterFirstState( s, v.Properties );
		}

		public PropertyValues GetProperties( ObjVer objVer, bool updateFromServer = false )
		{
			return vault.ObjectOperations.GetObjectVersionAndProperties( objVer ).Properties;
		}

		public PropertyValue GetProperty( ObjVer objVer, int propertyDef ) { return GetProperties( objVer ).SearchForProperty( propertyDef ); }

		public PropertyValuesForDisplay GetPropertiesForDisplay( ObjVer objVer, bool updateFromServer = false )
		{
			var s = Store;
			var result = new PropertyValuesForDisplay();
			foreach( var pv in GetProperties( objVer ) )
				result.Add( -1, new PropertyValueForDisplay { PropertyValue = pv, ContentType = s.PropertyDefs[ pv.PropertyDef ].ContentType } );
			return result;
		}

		public PropertyValuesOfMultipleObjects GetPropertiesOfMultipleObjects( ObjVers objVers )
		{
			var result = new PropertyValuesOfMultipleObjects();
			foreach( var ov in objVers )
				result.Add( -1, GetProperties( ov ) );
			return result;
		}

		public List<PropertyValuesForDisplay> GetPropertiesOfMultipleObjectsForDisplay( ObjVers objVers )
		{
			return objVers.Select( ov => GetPropertiesForDisplay( ov ) ).ToList();
		}

		public ObjectVersionAndProperties SetProperties( ObjVer objVer, PropertyValues values )
		{
			var ov = ObjectStore.Modify( vault, objVer, ( r, v ) => Apply( v, values, false ), true );
			return vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer );
		}

		public ObjectVersionAndPropertiesOfMultipleObjects SetPropertiesOfMultipleObjects( SetPropertiesParamsOfMultipleObjects parameters )
		{
			var result = new ObjectVersionAndPropertiesOfMultipleObjects();
			foreach( var p in parameters )
			{
				var ov = ObjectStore.Modify( vault, p.ObjVer, ( r, v ) => Apply( v, p.PropertyValuesToSet, p.ReplaceAll ), p.AllowModifyingCheckedInObject );
				result.Add( -1, vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer ) );
			}
			return result;
		}

		public ObjectVersionAndProperties SetProperty( ObjVer objVer, PropertyValue value )
		{
			var ov = ObjectStore.Modify( vault, objVer, ( r, v ) => Apply( v, new[] { value }, false ), true );
			return vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer );
		}

		public ObjectVersionAndProperties RemoveProperty( ObjVer objVer, int propertyDef )
		{
			var ov = ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				if( propertyDef == 0 || propertyDef == 100 )
					throw Errors.Error( Errors.InvalidArgument, "The property cannot be removed." );
				int i = v.Properties.IndexOf( propertyDef );
				if( i < 0 )
					throw Errors.NotFoundError( "property " + propertyDef );
				v.Properties.Remove( i );
			}, true );
			return vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer );
		}

		// The comment goes to the given version, without a new version.
		public ObjectVersionAndProperties SetVersionComment( ObjVer objVer, PropertyValue comment )
		{
			var s = Store;
			lock( s.Lock )
			{
				var r = s.Object( objVer.ObjID );
				if( !s.Allows( r.Acl, UserID, MFObjectAccess.MFObjectAccessEdit ) )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				var v = r.Find( objVer.Version );
				v.Properties.Set( new PropertyValue { PropertyDef = 33, TypedValue = new TypedValue( MFDataType.MFDatatypeMultiLineText, comment.TypedValue.Raw ) } );
			}
			return vault.ObjectOperations.GetObjectVersionAndProperties( objVer );
		}

		public VersionComments GetVersionCommentHistory( ObjVer objVer )
		{
			var result = new VersionComments();
			foreach( var ov in vault.ObjectOperations.GetHistory( objVer.ObjID ) )
			{
				var props = GetProperties( ov.ObjVer );
				var comment = props.SearchForPropertyEx( 33, true );
				if( comment == null || comment.TypedValue.IsEmpty() )
					continue;
				result.Add( -1, new VersionComment
				{
					ObjVer = ov.ObjVer, VersionComment = comment, LastModifiedBy = props.SearchForPropertyEx( 23, true ),
					StatusChanged = props.SearchForPropertyEx( 21, true )
				} );
			}
			return result;
		}

		public ObjectVersionWorkflowState GetWorkflowState( ObjVer objVer, bool updateFromServer )
		{
			var props = GetProperties( objVer );
			var result = new ObjectVersionWorkflowState();
			result.Workflow = props.SearchForPropertyEx( 38, true ) ?? result.Workflow;
			result.State = props.SearchForPropertyEx( 39, true ) ?? result.State;
			result.VersionComment = props.SearchForPropertyEx( 33, true ) ?? result.VersionComment;
			return result;
		}

		public ObjectVersionAndProperties SetWorkflowState( ObjVer objVer, ObjectVersionWorkflowState state ) { return SetWorkflowStateEx( objVer, state, null ); }

		// Moves the object to the state; from a state, a transition to it must exist (full control skips that).
		public ObjectVersionAndProperties SetWorkflowStateEx( ObjVer objVer, ObjectVersionWorkflowState state, Vault signer )
		{
			var s = Store;
			// -102 stands for the workflow's first state.
			if( !state.State.TypedValue.IsNULL() && state.State.TypedValue.GetLookupID() == -102 )
				state = new ObjectVersionWorkflowState { Workflow = state.Workflow, VersionComment = state.VersionComment, State = new PropertyValue { PropertyDef = 39,
					TypedValue = new TypedValue( MFDataType.MFDatatypeLookup, s.States.Values.FirstOrDefault( x => x.Workflow == state.Workflow.TypedValue.GetLookupID() )?.ID ?? 0 ) } };
			if( !state.State.TypedValue.IsNULL() )
			{
				var current = GetWorkflowState( objVer, false ).State.TypedValue;
				int from = current.IsNULL() ? 0 : current.GetLookupID(), to = state.State.TypedValue.GetLookupID();
				var transition = s.Transitions.Values.FirstOrDefault( t => t.FromState == from && t.ToState == to );
				if( transition?.SignatureMeaning != null )
					Sign( objVer, transition, signer );
			}
			var ov = ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				var values = new List<PropertyValue>();
				int workflow = state.Workflow.TypedValue.IsNULL() ? 0 : state.Workflow.TypedValue.GetLookupID();
				if( workflow > 0 && !s.Workflows.ContainsKey( workflow ) )
					throw Errors.NotFoundError( "workflow " + workflow );
				if( !state.State.TypedValue.IsNULL() )
				{
					int to = state.State.TypedValue.GetLookupID();
					State target;
					if( !s.States.TryGetValue( to, out target ) || target.Workflow != workflow )
						throw Errors.Error( Errors.InvalidArgument, "The state does not belong to the workflow." );
					var current = v.Properties.SearchForPropertyEx( 39, true );
					int from = current == null || current.TypedValue.IsNULL() ? 0 : current.TypedValue.GetLookupID();
					if( from != 0 && from != to && !vault.Info.FullControl && !s.Transitions.Values.Any( t => t.FromState == from && t.ToState == to ) )
						throw Errors.Error( Errors.AccessDenied, "No state transition leads to the state." );
				}
				values.Add( new PropertyValue { PropertyDef = 38, TypedValue = state.Workflow.TypedValue.Clone() } );
				values.Add( new PropertyValue { PropertyDef = 39, TypedValue = state.State.TypedValue.Clone() } );
				if( !state.VersionComment.TypedValue.IsNULL() )
					values.Add( new PropertyValue { PropertyDef = 33, TypedValue = new TypedValue( MFDataType.MFDatatypeMultiLineText, state.VersionComment.TypedValue.Raw ) } );
				Apply( v, values, false );
			}, true );
			return vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer );
		}

		// A transition that needs an electronic signature: the signer's session, or the proof that the client sends back for the
		// request pushed to the vault's data push sink, must be an open session of the same user.
		void Sign( ObjVer objVer, StateTransition transition, Vault signer )
		{
			const string required = "Electronic signature required.";
			if( signer == null )
			{
				var sink = vault.PushSink;
				if( sink == null )
					throw Errors.Error( Errors.AccessDenied, required );
				var s = Store;
				int requestID;
				lock( s.Lock )
				{
					requestID = s.NextId();
					s.PushResponses[ requestID ] = null;
				}
				var title = vault.ObjectOperations.GetObjectInfo( objVer ).Title;
				var request = new Newtonsoft.Json.Linq.JObject
				{
					[ "__type" ] = new Newtonsoft.Json.Linq.JObject { [ "name" ] = "class CMF_ElectronicSignatureRequest", [ "version" ] = 1 },
					[ "context" ] = 0, [ "userId" ] = UserID, [ "stateTransitionId" ] = transition.ID,
					[ "targetObjVer" ] = new Newtonsoft.Json.Linq.JObject { [ "type" ] = objVer.Type, [ "id" ] = objVer.ID, [ "version" ] = objVer.Version },
					[ "targetObjectTitle" ] = title
				};
				string response;
				try
				{
					sink.OnServerDataPush( requestID, request.ToString( Newtonsoft.Json.Formatting.None ) );
				}
				catch( Exception ex ) when( !( ex is System.Runtime.InteropServices.COMException ) )
				{
					throw Errors.Error( Errors.AccessDenied, ex.Message );
				}
				finally
				{
					lock( s.Lock )
					{
						s.PushResponses.TryGetValue( requestID, out response );
						s.PushResponses.Remove( requestID );
					}
				}
				if( response == null )
					throw Errors.Error( Errors.AccessDenied, required );
				string proof = (string)Newtonsoft.Json.Linq.JObject.Parse( response )[ "signatureProofSessionId" ] ?? "";
				lock( Vault.Sessions )
					Vault.Sessions.TryGetValue( proof, out signer );
			}
			if( signer == null || !signer.LoggedIn || signer.Info.UserID != UserID )
				throw Errors.Error( Errors.AuthenticationFailed, "The electronic signature could not be verified." );
		}

		public ObjectVersionAndProperties SetWorkflowStateTransition( ObjVer objVer, int workflow, int transition, string comment ) { return SetWorkflowStateTransitionEx( objVer, workflow, transition, comment, null ); }

		public ObjectVersionAndProperties SetWorkflowStateTransitionEx( ObjVer objVer, int workflow, int transition, string comment, Vault signer )
		{
			var s = Store;
			StateTransition t;
			if( !s.Transitions.TryGetValue( transition, out t ) )
				throw Errors.NotFoundError( "state transition " + transition );
			var current = GetWorkflowState( objVer, false );
			if( current.State.TypedValue.IsNULL() || current.State.TypedValue.GetLookupID() != t.FromState )
				throw Errors.Error( Errors.InvalidArgument, "The state transition does not start from the object's state." );
			var state = new ObjectVersionWorkflowState();
			state.Workflow.TypedValue.SetValue( MFDataType.MFDatatypeLookup, workflow );
			state.State.TypedValue.SetValue( MFDataType.MFDatatypeLookup, t.ToState );
			if( !string.IsNullOrEmpty( comment ) )
				state.VersionComment.TypedValue.SetValue( MFDataType.MFDatatypeMultiLineText, comment );
			return SetWorkflowStateEx( objVer, state, signer );
		}

		// The current user marks the assignment complete.
		public ObjectVersionAndProperties MarkAssignmentComplete( ObjVer objVer )
		{
			var ov = ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				var assigned = v.Properties.SearchForPropertyEx( 44, true );
				if( assigned == null || assigned.TypedValue.GetValueAsLookups().GetLookupIndexByItem( UserID ) < 0 )
					throw Errors.Error( Errors.AccessDenied, "The assignment is not assigned to the user." );
				var done = v.Properties.SearchForPropertyEx( 45, true )?.TypedValue.GetValueAsLookups() ?? new Lookups();
				if( done.GetLookupIndexByItem( UserID ) < 0 )
					done.Add( -1, new Lookup { Item = UserID } );
				v.Properties.Set( new PropertyValue { PropertyDef = 45, TypedValue = new TypedValue( MFDataType.MFDatatypeMultiSelectLookup, done ) } );
			}, true );
			return vault.ObjectOperations.GetObjectVersionAndProperties( ov.ObjVer );
		}

		// The permissions that the values bring along: a value list item's ACL for the objects, else the default.
		public AccessControlList GenerateAutomaticPermissionsFromPropertyValues( PropertyValues values )
		{
			var s = Store;
			foreach( var pv in values )
			{
				PropertyDef pd;
				if( !s.PropertyDefs.TryGetValue( pv.PropertyDef, out pd ) || !pd.BasedOnValueList )
					continue;
				foreach( var l in pv.TypedValue.GetValueAsLookups() )
				{
					var item = VaultValueListItemOperations.Items( s, pd.ValueList ).FirstOrDefault( i => i.ID == l.Item );
					if( item?.ACLForObjects != null )
						return item.ACLForObjects.Clone();
				}
			}
			return new AccessControlList();
		}

		// Reads what the file tells about itself: its name as the title.
		public PropertyValues CreatePropertiesFromFileInformation( FileInformation info )
		{
			var result = new PropertyValues();
			if( !string.IsNullOrEmpty( info.Path ) )
				result.Add( -1, new PropertyValue { PropertyDef = 0, TypedValue = new TypedValue( MFDataType.MFDatatypeText, System.IO.Path.GetFileNameWithoutExtension( info.Path ) ) } );
			return result;
		}

		// One named value per property, named CyviRel_P<property definition ID>: typed values for Word, formulas for Excel names.
		public NamedValues GetPropertiesForMetadataSync( ObjVer objVer, MFMetadataSyncFormat format )
		{
			var result = new NamedValues();
			foreach( var pv in GetProperties( objVer ) )
			{
				if( pv.TypedValue.IsNULL() )
					continue;
				object raw = pv.TypedValue.Raw;
				string name = "CyviRel_P" + pv.PropertyDef;
				if( format == MFMetadataSyncFormat.MFMetadataSyncFormatWord )
					result[ name ] = raw is Lookup || raw is Lookups ? pv.TypedValue.DisplayValue : raw;
				else
					result[ name ] = ExcelFormula( pv.TypedValue );
			}
			return result;
		}

		static string ExcelFormula( TypedValue tv )
		{
			var inv = CultureInfo.InvariantCulture;
			switch( tv.Raw )
			{
				case bool b: return b ? "=TRUE" : "=FALSE";
				case int i: return "=" + i.ToString( inv );
				case long l: return "=" + l.ToString( inv );
				case double d: return "=" + d.ToString( "R", inv );
				case DateTime t:
					return tv.DataType == MFDataType.MFDatatypeDate ? "=DATE(" + t.Year + "," + t.Month + "," + t.Day + ")"
						: "=DATE(" + t.Year + "," + t.Month + "," + t.Day + ")+TIME(" + t.Hour + "," + t.Minute + "," + t.Second + ")";
				default: return "=\"" + tv.DisplayValue.Replace( "\"", "\"\"" ) + "\"";
			}
		}

		public EmbeddedMetadataProperties GetPropertiesForMetadataSyncEx( ObjVer objVer )
		{
			return new EmbeddedMetadataProperties
			{
				Word = GetPropertiesForMetadataSync( objVer, MFMetadataSyncFormat.MFMetadataSyncFormatWord ),
				Excel = GetPropertiesForMetadataSync( objVer, MFMetadataSyncFormat.MFMetadataSyncFormatExcel )
			};
		}
	}
}
