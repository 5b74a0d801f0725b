// Stand-in for the document server's COM API (MFilesAPI): operations on objects (create, read, history, check-out and check-in, permissions, deletion, favourites, relationships).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MFilesAPI
{
	public class VaultObjectOperations : VaultOperationsBase
	{
		internal VaultObjectOperations( Vault vault ) : base( vault ) { }

		T Locked<T>( Func<VaultStore, T> f )
		{
			var store = Store;
			lock( store.Lock )
				return f( store );
		}

		ObjectRecord Readable( VaultStore store, ObjID objID )
		{
			var record = store.Object( objID );
			if( !store.Allows( record.Acl, UserID, MFObjectAccess.MFObjectAccessRead ) )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			if( record.Deleted && !vault.Info.CanSeeDeletedObjects && !store.Allows( record.Acl, UserID, MFObjectAccess.MFObjectAccessDelete ) )
				throw Errors.Error( Errors.ObjectDeleted, "The object has been deleted." );
			return record;
		}

		// The version a reader sees: a named one, or the latest that this user may see.
		VersionRecord Visible( ObjectRecord record, int version )
		{
			if( version >= 0 )
				return record.Find( version );
			if( record.Latest.CheckedOut && record.CheckedOutTo != UserID )
				return record.LatestCheckedIn ?? throw Errors.NotFoundError( "object " + record.Type + "-" + record.ID );
			return record.Latest;
		}

		internal ObjectVersionAndProperties Full( ObjectRecord record, VersionRecord version )
		{
			return new ObjectVersionAndProperties
			{
				VersionData = ObjectStore.Snapshot( vault, record, version ),
				Properties = ObjectStore.Resolve( vault.Store, version.Properties.Clone() )
			};
		}

		public ObjectVersion GetObjectInfo( ObjVer objVer, bool latestVersion = false, bool updateFromServer = false )
		{
			if( objVer.ExternalRepositoryName != null )
				return Repositories.Object( Store, UserID, objVer.ObjID );
			return Locked( s => { var r = Readable( s, objVer.ObjID ); return ObjectStore.Snapshot( vault, r, Visible( r, latestVersion ? -1 : objVer.Version ) ); } );
		}

		public ObjVer GetLatestObjVer( ObjID objID, bool allowCheckedOut, bool updateFromServer = false )
		{
			return GetObjectInfo( new ObjVer { ObjID = objID }, true ).ObjVer;
		}

		public ObjectVersionAndProperties GetLatestObjectVersionAndProperties( ObjID objID, bool allowCheckedOut, bool updateFromServer = false )
		{
			return Locked( s => { var r = Readable( s, objID ); return Full( r, Visible( r, -1 ) ); } );
		}

		public ObjectVersionAndProperties GetObjectVersionAndProperties( ObjVer objVer, bool updateFromServer = false )
		{
			return Locked( s => { var r = Readable( s, objVer.ObjID ); return Full( r, Visible( r, objVer.Version ) ); } );
		}

		// Objects the caller may not read are left out.
		public ObjectVersionAndPropertiesOfMultipleObjects GetObjectVersionAndPropertiesOfMultipleObjects( ObjVers objVers, bool latestVersions, bool allowMissing, bool allowMissingAccess = false, bool updateFromServer = false )
		{
			return Locked( s =>
			{
				var result = new ObjectVersionAndPropertiesOfMultipleObjects();
				foreach( var ov in objVers )
				{
					try
					{
						var r = Readable( s, ov.ObjID );
						result.Add( -1, Full( r, Visible( r, latestVersions ? -1 : ov.Version ) ) );
					}
					catch( System.Runtime.InteropServices.COMException ) when( allowMissing || allowMissingAccess )
					{
					}
				}
				return result;
			} );
		}

		public ObjectVersions GetHistory( ObjID objID )
		{
			return Locked( s =>
			{
				var r = Readable( s, objID );
				var result = new ObjectVersions();
				foreach( var v in Enumerable.Reverse( r.Versions ) )
					if( !v.CheckedOut || r.CheckedOutTo == UserID )
						result.Add( -1, ObjectStore.Snapshot( vault, r, v ) );
				return result;
			} );
		}

		public ObjID GetObjIDByGUID( string guid )
		{
			return Locked( s =>
			{
				string g = "{" + ( guid ?? "" ).Trim( '{', '}' ).ToUpperInvariant() + "}";
				var r = s.Objects.Values.FirstOrDefault( x => x.Guid == g );
				if( r == null )
					throw Errors.NotFoundError( "object " + guid );
				return new ObjID { Type = r.Type, ID = r.ID };
			} );
		}

		public bool IsObjectCheckedOut( ObjID objID, bool updateFromServer ) { return Locked( s => s.Object( objID ).CheckedOutTo != 0 ); }

		public ObjectVersionAndProperties CreateNewObjectEx( int objectType, PropertyValues properties, SourceObjectFiles sourceFiles, bool singleFile, bool checkIn, AccessControlList acl )
		{
			return Locked( s =>
			{
				ObjType ot;
				if( !s.ObjTypes.TryGetValue( objectType, out ot ) || !ot.RealObjectType )
					throw Errors.NotFoundError( "object type " + objectType );
				var cls = properties?.SearchForPropertyEx( 100, true );
				if( cls == null || cls.TypedValue.IsNULL() )
					throw Errors.Error( Errors.InvalidArgument, "The class property is missing." );
				ObjectClass oc;
				if( !s.Classes.TryGetValue( cls.TypedValue.GetLookupID(), out oc ) || oc.ObjectType != objectType )
					throw Errors.Error( Errors.InvalidArgument, "The class does not belong to the object type." );
				foreach( var required in oc.AssociatedPropertyDefs.Where( a => a.Required && a.PropertyDef != 0 ) )
				{
					var pv = properties.SearchForPropertyEx( required.PropertyDef, true );
					if( pv == null || pv.TypedValue.IsEmpty() )
						throw Errors.Error( Errors.InvalidArgument, "The required property \"" + s.PropertyDefs[ required.PropertyDef ].Name + "\" is empty." );
				}
				var record = new ObjectRecord { Type = objectType, ID = s.NextId() };
				if( acl != null )
					record.Acl = acl.Clone();
				var version = new VersionRecord { Version = 1, CheckedOut = true, SingleFile = singleFile };
				foreach( var pv in properties )
					version.Properties.Set( pv );
				if( version.Properties.SearchForPropertyEx( 0, true ) == null )
					version.Properties.Set( new PropertyValue { PropertyDef = 0, TypedValue = new TypedValue( MFDataType.MFDatatypeText, "" ) } );
				if( oc.Workflow > 0 && version.Properties.SearchForPropertyEx( 38, true ) == null && oc.ForceWorkflow )
					version.Properties.Set( new PropertyValue { PropertyDef = 38, TypedValue = new TypedValue( MFDataType.MFDatatypeLookup, oc.Workflow ) } );
				VaultObjectPropertyOperations.EnterFirstState( s, version.Properties );
				if( sourceFiles != null )
				{
					if( !ot.CanHaveFiles && sourceFiles.Count > 0 )
						throw Errors.Error( Errors.InvalidArgument, "Objects of this type cannot have files." );
					foreach( var f in sourceFiles )
					{
						byte[] content = string.IsNullOrEmpty( f.SourceFilePath ) ? new byte[ 0 ] : System.IO.File.ReadAllBytes( f.SourceFilePath );
						version.Files.Add( ObjectStore.NewFile( s, record, f.Title, f.Extension, content ) );
					}
				}
				if( singleFile && version.Files.Count != 1 )
					throw Errors.Error( Errors.InvalidArgument, "A single-file object must have exactly one file." );
				record.Versions.Add( version );
				record.CheckedOutTo = UserID;
				record.CheckedOutAt = DateTime.UtcNow;
				record.CheckedOutHost = vault.Info.LocalComputerName;
				ObjectStore.StampVersion( s, record, version, UserID );
				s.Objects[ VaultStore.Key( objectType, record.ID ) ] = record;
				if( checkIn )
					ObjectStore.CheckIn( vault, record );
				return Full( record, record.Latest );
			} );
		}

		public ObjectVersion CheckOut( ObjID objID ) { return Locked( s => ObjectStore.CheckOut( vault, s.Object( objID ) ) ); }

		public ObjectVersion CheckIn( ObjVer objVer ) { return Locked( s => ObjectStore.CheckIn( vault, s.Object( objVer.ObjID ) ) ); }

		public ObjectVersion UndoCheckout( ObjVer objVer ) { return Locked( s => ObjectStore.UndoCheckOut( vault, s.Object( objVer.ObjID ), false ) ); }

		public ObjectVersion ForceUndoCheckout( ObjVer objVer ) { return Locked( s => ObjectStore.UndoCheckOut( vault, s.Object( objVer.ObjID ), true ) ); }

		public ObjectVersions CheckOutMultipleObjects( ObjIDs objIDs ) { return Each( objIDs, id => CheckOut( id ) ); }
		public ObjectVersions CheckInMultipleObjects( ObjVers objVers ) { return Each( objVers, ov => CheckIn( ov ) ); }
		public ObjectVersions UndoCheckoutMultipleObjects( ObjVers objVers ) { return Each( objVers, ov => Locked( s => ObjectStore.UndoCheckOut( vault, s.Object( ov.ObjID ), false ) ) ); }

		static ObjectVersions Each<T>( IEnumerable<T> items, Func<T, ObjectVersion> f )
		{
			var result = new ObjectVersions();
			foreach( var i in items )
			{
				var ov = f( i );
				if( ov != null )
					result.Add( -1, ov );
			}
			return result;
		}

		// Marks the object deleted; it stays in the vault and can be undeleted.
		public ObjectVersion RemoveObject( ObjID objID )
		{
			return Locked( s =>
			{
				var r = s.Object( objID );
				if( !s.Allows( r.Acl, UserID, MFObjectAccess.MFObjectAccessDelete ) )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				if( r.CheckedOutTo != 0 && r.CheckedOutTo != UserID )
					throw Errors.Error( Errors.CheckedOutToOtherUser, "The object is checked out to another user." );
				if( r.Latest.CheckedOut )
					ObjectStore.UndoCheckOut( vault, r, false );
				r.Deleted = true;
				var v = r.Latest.Copy( r.Latest.Version + 1 );
				v.Properties.Set( new PropertyValue { PropertyDef = 27, TypedValue = new TypedValue( MFDataType.MFDatatypeTimestamp, DateTime.UtcNow ) } );
				r.Versions.Add( v );
				ObjectStore.StampVersion( s, r, v, UserID );
				return ObjectStore.Snapshot( vault, r, v );
			} );
		}

		public ObjectVersion UndeleteObject( ObjID objID )
		{
			return Locked( s =>
			{
				var r = s.Object( objID );
				if( !r.Deleted )
					throw Errors.Error( Errors.InvalidArgument, "The object is not deleted." );
				if( !s.Allows( r.Acl, UserID, MFObjectAccess.MFObjectAccessDelete ) )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				r.Deleted = false;
				var v = r.Latest.Copy( r.Latest.Version + 1 );
				v.Properties.Set( new PropertyValue { PropertyDef = 27, TypedValue = new TypedValue( MFDataType.MFDatatypeTimestamp, null ) } );
				r.Versions.Add( v );
				ObjectStore.StampVersion( s, r, v, UserID );
				return ObjectStore.Snapshot( vault, r, v );
			} );
		}

		// Removes the object, or one version of it, for good.
		public void DestroyObject( ObjID objID, bool destroyAllVersions, int objectVersion )
		{
			Locked( s =>
			{
				var r = s.Object( objID );
				if( !s.Allows( r.Acl, UserID, MFObjectAccess.MFObjectAccessDelete ) || !vault.Info.CheckVaultAccess( MFVaultAccess.MFVaultAccessDestroyObjects ) )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				if( destroyAllVersions || r.Versions.Count == 1 )
				{
					s.Objects.Remove( VaultStore.Key( r.Type, r.ID ) );
					foreach( var f in r.Versions.SelectMany( v => v.Files ) )
						s.FileOwners.Remove( f.ID );
				}
				else
					r.Versions.Remove( r.Find( objectVersion ) );
				return 0;
			} );
		}

		public ObjectVersionPermissions GetObjectPermissions( ObjVer objVer )
		{
			return Locked( s =>
			{
				var r = Readable( s, objVer.ObjID );
				NamedACL named;
				s.NamedACLs.TryGetValue( r.Acl.CustomComponent.NamedACLLink, out named );
				var acl = r.Acl.Clone();
				acl.CheckedOutToUserID = r.CheckedOutTo;
				// Without a named ACL the object's own list stands in an unnamed one (ID 0).
				var shown = named == null ? new NamedACL { AccessControlList = acl.Clone() } : new NamedACL { ID = named.ID, Name = named.Name, AccessControlList = named.AccessControlList.Clone() };
				return new ObjectVersionPermissions { ObjVer = ObjectStore.Snapshot( vault, r, Visible( r, objVer.Version ) ).ObjVer, AccessControlList = acl, NamedACL = shown, CustomACL = named == null };
			} );
		}

		public ObjectVersion ChangePermissionsToACL( ObjVer objVer, AccessControlList acl, bool allowModifyingCheckedInObject )
		{
			return Locked( s =>
			{
				var r = s.Object( objVer.ObjID );
				if( !s.Allows( r.Acl, UserID, MFObjectAccess.MFObjectAccessChangePermissions ) )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				r.Acl = acl.Clone();
				return ObjectStore.Snapshot( vault, r, r.Latest );
			} );
		}

		public ObjectVersion ChangePermissionsToNamedACL( ObjVer objVer, int namedACL, bool allowModifyingCheckedInObject )
		{
			var acl = vault.NamedACLOperations.GetNamedACL( namedACL ).AccessControlList.Clone();
			acl.CustomComponent.NamedACLLink = namedACL;
			return ChangePermissionsToACL( objVer, acl, allowModifyingCheckedInObject );
		}

		public void SetSingleFileObject( ObjVer objVer, bool singleFile )
		{
			ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				if( singleFile && v.Files.Count != 1 )
					throw Errors.Error( Errors.InvalidArgument, "A single-file object must have exactly one file." );
				v.SingleFile = singleFile;
			}, false );
		}

		public ObjectVersionAndProperties AddFavorite( ObjID objID ) { return Mark( objID, r => r.FavoriteOf.Add( UserID ) ); }
		public ObjectVersionAndProperties RemoveFavorite( ObjID objID ) { return Mark( objID, r => r.FavoriteOf.Remove( UserID ) ); }
		public ObjectVersionAndProperties NotifyObjectAccess( ObjID objID ) { return Mark( objID, r => r.AccessedBy[ UserID ] = DateTime.UtcNow ); }
		public void FollowObject( ObjID objID, bool follow ) { Mark( objID, r => follow ? r.FollowedBy.Add( UserID ) : r.FollowedBy.Remove( UserID ) ); }
		public bool IsObjectFollowed( ObjID objID ) { return Locked( s => Readable( s, objID ).FollowedBy.Contains( UserID ) ); }

		ObjectVersionAndProperties Mark( ObjID objID, Func<ObjectRecord, object> change )
		{
			return Locked( s =>
			{
				var r = Readable( s, objID );
				change( r );
				return Full( r, Visible( r, -1 ) );
			} );
		}

		public ObjectVersion GetRelatedObjectInfo( Lookup lookup, bool latestVersion )
		{
			return GetObjectInfo( new ObjVer { ObjID = new ObjID { Type = lookup.ObjectType, ID = lookup.Item }, Version = latestVersion ? -1 : lookup.Version }, latestVersion );
		}

		public ObjectVersions GetRelationships( ObjVer objVer, MFRelationshipsMode mode ) { return GetRelationshipsEx( objVer, mode, false ); }

		public ObjectVersions GetRelationshipsEx( ObjVer objVer, MFRelationshipsMode mode, bool forEachObjectType )
		{
			return Locked( s =>
			{
				var r = Readable( s, objVer.ObjID );
				var related = new List<ObjectRecord>();
				if( ( mode & MFRelationshipsMode.MFRelationshipsModeFromThisObject ) != 0 )
					related.AddRange( ObjectStore.RelatedFrom( s, Visible( r, objVer.Version ) ) );
				if( ( mode & MFRelationshipsMode.MFRelationshipsModeToThisObject ) != 0 )
					related.AddRange( ObjectStore.RelatedTo( s, r ) );
				var result = new ObjectVersions();
				foreach( var o in related.Distinct().Where( o => !o.Deleted && s.Allows( o.Acl, UserID, MFObjectAccess.MFObjectAccessRead ) ) )
					result.Add( -1, ObjectStore.Snapshot( vault, o, Visible( o, -1 ) ) );
				return result;
			} );
		}

		// The members of a document collection are the objects it refers to.
		public ObjectVersions GetCollectionMembers( ObjVer objVer ) { return GetRelationshipsEx( objVer, MFRelationshipsMode.MFRelationshipsModeFromThisObject, false ); }

		public bool MatchesSearchConditions( ObjVer objVer, SearchConditions conditions )
		{
			return Locked( s => { var r = Readable( s, objVer.ObjID ); return Search.Matches( vault, r, Visible( r, objVer.Version ), conditions ); } );
		}

		public bool MatchesSearchConditionsEx( ObjectVersion objectVersion, SearchConditions conditions, PropertyValues properties, ObjectVersionAndPropertiesOfMultipleObjects related )
		{
			return MatchesSearchConditions( objectVersion.ObjVer, conditions );
		}

		public string GetMFilesURLForObjectEx( ObjVer objVer, bool latestVersion, MFilesURLType urlType )
		{
			return "m-files://" + ( urlType == MFilesURLType.MFilesURLTypeShow ? "show" : "open" ) + "/" + Store.Guid.Trim( '{', '}' ) + "/" + objVer.Type + "-" + objVer.ID
				+ ( latestVersion || objVer.Version < 0 ? "" : "-" + objVer.Version );
		}

		public string GetMFilesURLForObjectOrFileEx( ObjVer objVer, FileVer fileVer, bool latestVersion, MFilesURLType urlType )
		{
			return GetMFilesURLForObjectEx( objVer, latestVersion, urlType ) + ( fileVer == null ? "" : "/files/" + fileVer.ID );
		}

		// A blank PNG of the asked size from the plain stand-in of the server's renderer (Renderers.cs).
		public byte[] GetThumbnailAsBytes( ObjVer objVer, FileVer fileVer, int width, int height, bool allowIcon )
		{
			Locked( s => Readable( s, objVer.ObjID ) );
			return Renderers.Image( width, height, System.Drawing.Imaging.ImageFormat.Png );
		}
	}
}
