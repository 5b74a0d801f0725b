// Stand-in for the document server (MFilesAPI): the object logic of the in-memory vault (versions, check-out, files, relationships).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MFilesAPI
{
	internal static class ObjectStore
	{
		// Keeps the server-maintained properties of a version up to date.
		internal static void StampVersion( VaultStore vault, ObjectRecord record, VersionRecord version, int userID )
		{
			var props = version.Properties;
			var created = record.Versions[ 0 ].Created;
			Set( vault, props, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefCreated, created );
			Set( vault, props, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefLastModified, version.Modified );
			Set( vault, props, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefSingleFileObject, version.SingleFile );
			if( props.SearchForPropertyEx( (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefCreatedBy, true ) == null )
				Set( vault, props, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefCreatedBy, new Lookup { Item = userID } );
			Set( vault, props, (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefLastModifiedBy, new Lookup { Item = userID } );
			version.ModifiedBy = userID;
		}

		static void Set( VaultStore vault, PropertyValues props, int id, object value )
		{
			var pv = new PropertyValue { PropertyDef = id };
			pv.TypedValue.SetValue( vault.PropertyDefs[ id ].DataType, value );
			props.Set( pv );
		}

		internal static ObjectVersion Snapshot( Vault session, ObjectRecord record, VersionRecord version )
		{
			var vault = session.Store;
			int user = session.Info.UserID;
			var latest = record.Latest;
			var ov = new ObjectVersion
			{
				ObjVer = new ObjVer(),
				ObjectGUID = record.Guid,
				Deleted = record.Deleted,
				SingleFile = version.SingleFile,
				CreatedUtc = record.Versions[ 0 ].Created,
				LastModifiedUtc = version.Modified,
				ObjectCheckedOut = record.CheckedOutTo != 0,
				ObjectCheckedOutToThisUser = record.CheckedOutTo == user,
				ThisVersionCheckedOut = version.CheckedOut,
				ThisVersionLatestToThisUser = version == latest && ( !version.CheckedOut || record.CheckedOutTo == user ) || version == record.LatestCheckedIn && latest.CheckedOut && record.CheckedOutTo != user,
				CheckedOutTo = record.CheckedOutTo,
				CheckedOutToUserName = record.CheckedOutTo == 0 ? "" : vault.UserName( record.CheckedOutTo ),
				CheckedOutToHostName = record.CheckedOutHost,
				CheckedOutAtUtc = record.CheckedOutAt,
				LatestCheckedInVersion = record.LatestCheckedIn?.Version ?? 0,
				BaseProperties = Resolve( vault, version.Properties.Clone() )
			};
			ov.ObjVer.SetIDs( record.Type, record.ID, version.Version );
			DateTime accessed;
			if( record.AccessedBy.TryGetValue( user, out accessed ) )
				ov.AccessedByMeUtc = accessed;
			var title = version.Properties.SearchForPropertyEx( 0, true );
			ov.Title = title == null ? "" : title.TypedValue.DisplayValue;
			var cls = version.Properties.SearchForPropertyEx( 100, true );
			ov.Class = cls == null || cls.TypedValue.IsNULL() ? -1 : cls.TypedValue.GetLookupID();
			foreach( var f in version.Files )
				ov.Files.Add( -1, ObjectFile.From( f ) );
			var assigned = version.Properties.SearchForPropertyEx( (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefAssignedTo, true );
			ov.HasAssignments = record.Type == (int)MFBuiltInObjectType.MFBuiltInObjectTypeAssignment && assigned != null && !assigned.TypedValue.IsNULL();
			ov.HasRelationshipsFromThis = RelatedFrom( vault, version ).Any();
			ov.HasRelationshipsToThis = RelatedTo( vault, record ).Any();
			bool canEdit = vault.Allows( record.Acl, user, MFObjectAccess.MFObjectAccessEdit ) && !record.Deleted;
			ov.ObjectCapabilityFlags = ( canEdit ? MFObjectCapabilityFlag.MFObjectCapabilityFlagEdit | MFObjectCapabilityFlag.MFObjectCapabilityFlagModifyNonCheckoutProperties : 0 )
				| ( version.SingleFile ? MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj : 0 );
			var template = version.Properties.SearchForPropertyEx( (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefIsTemplate, true );
			ov.ObjectFlags = template != null && template.TypedValue.Raw is bool b && b ? MFSpecialObjectFlag.MFSpecialObjectFlagTemplate : MFSpecialObjectFlag.MFSpecialObjectFlagNone;
			return ov;
		}

		// Fills the display values of the lookups from the vault's value lists.
		internal static PropertyValues Resolve( VaultStore vault, PropertyValues props )
		{
			foreach( var pv in props )
			{
				PropertyDef pd;
				if( !vault.PropertyDefs.TryGetValue( pv.PropertyDef, out pd ) || !pd.BasedOnValueList )
					continue;
				foreach( var l in pv.TypedValue.StoredLookups )
				{
					l.ObjectType = pd.ValueList;
					l.DisplayValue = ItemName( vault, pd.ValueList, l.Item, out bool deleted ) ?? l.DisplayValue;
					l.Deleted = deleted;
				}
			}
			return props;
		}

		internal static string ItemName( VaultStore vault, int valueList, int item, out bool deleted )
		{
			deleted = false;
			var found = VaultValueListItemOperations.Items( vault, valueList ).FirstOrDefault( i => i.ID == item );
			if( found == null )
				return null;
			deleted = found.Deleted;
			return found.Name;
		}

		// The objects that the version refers to through lookups on real object types.
		internal static IEnumerable<ObjectRecord> RelatedFrom( VaultStore vault, VersionRecord version )
		{
			foreach( var pv in version.Properties )
			{
				PropertyDef pd;
				if( pv.PropertyDef == 100 || !vault.PropertyDefs.TryGetValue( pv.PropertyDef, out pd ) || !pd.BasedOnValueList )
					continue;
				ObjType ot;
				if( !vault.ObjTypes.TryGetValue( pd.ValueList, out ot ) || !ot.RealObjectType )
					continue;
				foreach( var l in pv.TypedValue.GetValueAsLookups() )
				{
					ObjectRecord r;
					if( vault.Objects.TryGetValue( VaultStore.Key( pd.ValueList, l.Item ), out r ) )
						yield return r;
				}
			}
		}

		internal static IEnumerable<ObjectRecord> RelatedTo( VaultStore vault, ObjectRecord target )
		{
			return vault.Objects.Values.Where( r => r != target && RelatedFrom( vault, r.Latest ).Contains( target ) );
		}

		internal static FileData NewFile( VaultStore vault, ObjectRecord owner, string title, string extension, byte[] content )
		{
			var f = new FileData
			{
				ID = vault.NextId(), Version = 1, Title = title ?? "", Extension = ( extension ?? "" ).TrimStart( '.' ), Content = content ?? new byte[ 0 ],
				Guid = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}", Created = DateTime.UtcNow, Changed = DateTime.UtcNow
			};
			vault.FileOwners[ f.ID ] = owner;
			return f;
		}

		// The version that a change may be made to: the object's version checked out to this user.
		internal static VersionRecord Writable( Vault session, ObjectRecord record, ObjVer objVer )
		{
			var latest = record.Latest;
			if( record.Deleted )
				throw Errors.Error( Errors.ObjectDeleted, "The object has been deleted." );
			if( !latest.CheckedOut )
				throw Errors.Error( Errors.NotCheckedOut, "The object is not checked out." );
			if( record.CheckedOutTo != session.Info.UserID )
				throw Errors.Error( Errors.CheckedOutToOtherUser, "The object is checked out to another user." );
			if( objVer != null && objVer.Version >= 0 && objVer.Version != latest.Version )
				throw Errors.Error( Errors.InvalidArgument, "The object version is not the checked-out version." );
			return latest;
		}

		internal static ObjectVersion CheckOut( Vault session, ObjectRecord record )
		{
			var vault = session.Store;
			if( record.Deleted )
				throw Errors.Error( Errors.ObjectDeleted, "The object has been deleted." );
			if( !vault.Allows( record.Acl, session.Info.UserID, MFObjectAccess.MFObjectAccessEdit ) )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			if( record.CheckedOutTo != 0 && record.CheckedOutTo != session.Info.UserID )
				throw Errors.Error( Errors.CheckedOutToOtherUser, "The object is checked out to another user." );
			if( record.CheckedOutTo == 0 )
			{
				var v = record.Latest.Copy( record.Latest.Version + 1 );
				v.CheckedOut = true;
				record.Versions.Add( v );
				record.CheckedOutTo = session.Info.UserID;
				record.CheckedOutHost = session.Info.LocalComputerName;
				record.CheckedOutAt = DateTime.UtcNow;
			}
			return Snapshot( session, record, record.Latest );
		}

		internal static ObjectVersion CheckIn( Vault session, ObjectRecord record )
		{
			var v = Writable( session, record, null );
			v.CheckedOut = false;
			v.Modified = DateTime.UtcNow;
			StampVersion( session.Store, record, v, session.Info.UserID );
			record.CheckedOutTo = 0;
			record.CheckedOutHost = "";
			return Snapshot( session, record, v );
		}

		internal static ObjectVersion UndoCheckOut( Vault session, ObjectRecord record, bool force )
		{
			if( !record.Latest.CheckedOut )
				throw Errors.Error( Errors.NotCheckedOut, "The object is not checked out." );
			if( !force && record.CheckedOutTo != session.Info.UserID )
				throw Errors.Error( Errors.CheckedOutToOtherUser, "The object is checked out to another user." );
			if( force && !session.Info.CanForceUndoCheckout && record.CheckedOutTo != session.Info.UserID )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			record.Versions.RemoveAt( record.Versions.Count - 1 );
			record.CheckedOutTo = 0;
			record.CheckedOutHost = "";
			if( record.Versions.Count == 0 )
			{
				session.Store.Objects.Remove( VaultStore.Key( record.Type, record.ID ) );
				return null;
			}
			return Snapshot( session, record, record.Latest );
		}

		// Runs a change on the object: on its checked-out version, or, when it is checked in, on a new version checked in at once.
		internal static ObjectVersion Modify( Vault session, ObjVer objVer, Action<ObjectRecord, VersionRecord> change, bool allowCheckedIn = true )
		{
			lock( session.Store.Lock )
			{
				var record = session.Store.Object( objVer.ObjID );
				bool implicitCheckOut = allowCheckedIn && record.CheckedOutTo == 0;
				if( implicitCheckOut )
					CheckOut( session, record );
				var v = Writable( session, record, implicitCheckOut ? null : objVer );
				change( record, v );
				v.Modified = DateTime.UtcNow;
				StampVersion( session.Store, record, v, session.Info.UserID );
				return implicitCheckOut ? CheckIn( session, record ) : Snapshot( session, record, v );
			}
		}
	}
}
