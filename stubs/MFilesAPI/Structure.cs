// Stand-in for the document server's COM API (MFilesAPI): the metadata structure (object types, classes, property definitions, value list items, workflows, views' ACLs) and access control lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MFilesAPI
{
	[Serializable]
	public class ObjType
	{
		public int ID { get; set; }
		public string NameSingular { get; set; } = "";
		public string NamePlural { get; set; } = "";
		internal string Alias { get; set; } = "";
		internal string GUID { get; set; } = "";
		public bool RealObjectType { get; set; }
		public bool CanHaveFiles { get; set; }
		public bool AllowAdding { get; set; } = true;
		public bool External { get; set; }
		public bool Hierarchical { get; set; }
		public bool HasOwnerType { get; set; }
		public int OwnerType { get; set; }
		public int OwnerPropertyDef { get; set; }
		public int DefaultPropertyDef { get; set; }
		public int TitlePropertyID { get; set; }
		public bool Translatable { get; set; }
		public bool ShowCreationCommandInTaskPane { get; set; } = true;
		public byte[] Icon { get { return Renderers.Icon(); } }
		public AccessControlList AccessControlList { get; set; } = new AccessControlList();
		public AccessControlList DefaultAccessControlList { get; set; } = new AccessControlList();
		public IDs ReadOnlyPropertiesDuringInsert { get; set; } = new IDs();
		public IDs ReadOnlyPropertiesDuringUpdate { get; set; } = new IDs();
		public ObjectTypeTargetsForBrowsing ObjectTypeTargetsForBrowsing { get; set; } = new ObjectTypeTargetsForBrowsing();

		public bool IsAddingAllowedForUser( SessionInfo sessionInfo ) { return AllowAdding && sessionInfo.CanCreateObjects; }

		internal ObjType Clone() { return (ObjType)MemberwiseClone(); }
	}

	[Serializable]
	public class ObjectTypeTargetForBrowsing
	{
		public int TargetObjectType { get; set; }
		public int ViewCollection { get; set; }
	}

	[Serializable] public class ObjectTypeTargetForBrowsingClass : ObjectTypeTargetForBrowsing { }
	[Serializable] public class ObjectTypeTargetsForBrowsing : ComCollection<ObjectTypeTargetForBrowsing> { }

	[Serializable]
	public class ObjectClass
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		internal string Alias { get; set; } = "";
		internal string GUID { get; set; } = "";
		public int ObjectType { get; set; }
		public int NamePropertyDef { get; set; }
		public int Workflow { get; set; }
		public bool ForceWorkflow { get; set; }
		public bool DefaultClass { get; set; }
		public AssociatedPropertyDefs AssociatedPropertyDefs { get; set; } = new AssociatedPropertyDefs();
		public AccessControlList AccessControlList { get; set; } = new AccessControlList();
		public AccessControlList ACLForObjects { get; set; }
		public AutomaticPermissions AutomaticPermissionsForObjects { get; set; }
		public AdditionalClassInfo AdditionalClassInfo { get; set; }

		internal ObjectClass Clone() { return (ObjectClass)MemberwiseClone(); }
	}

	[Serializable]
	public class AdditionalClassInfo
	{
		public MFAdditionalClassInfoType InfoType { get; set; }
		public AssignmentClassInfo AssignmentClassInfo { get; set; }
	}

	[Serializable]
	public class AssignmentClassInfo
	{
		public MFAssignmentType AssignmentType { get; set; }
		public TaskAssignmentClassInfo TaskAssignmentClassInfo { get; set; } = new TaskAssignmentClassInfo();
		public ApprovalAssignmentClassInfo ApprovalAssignmentClassInfo { get; set; } = new ApprovalAssignmentClassInfo();
	}

	[Serializable] public class TaskAssignmentClassInfo { public bool AnyAssigneeCompletes { get; set; } }
	[Serializable] public class ApprovalAssignmentClassInfo { public bool AnyAssigneeApproves { get; set; } }

	[Serializable]
	public class AssociatedPropertyDef
	{
		public int PropertyDef { get; set; }
		public bool Required { get; set; }
	}

	[Serializable]
	public class AutomaticPermissions
	{
		public bool IsDefault { get; set; }
		public bool IsBasedOnObjectACL { get; set; }
		public NamedACL NamedACL { get; set; }
	}

	[Serializable]
	public class ClassGroup
	{
		internal int ID { get; set; }
		public string Name { get; set; } = "";
		public IDs Members { get; set; } = new IDs();
	}

	[Serializable]
	public class PropertyDef
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		internal string Alias { get; set; } = "";
		public string GUID { get; set; } = "";
		public MFDataType DataType { get; set; } = MFDataType.MFDatatypeText;
		public int ValueList { get; set; }
		public bool BasedOnValueList { get { return DataType == MFDataType.MFDatatypeLookup || DataType == MFDataType.MFDatatypeMultiSelectLookup; } }
		public int ObjectType { get; set; }
		public bool AllObjectTypes { get; set; } = true;
		public bool Predefined { get; set; }
		public bool SortAscending { get; set; } = true;
		public bool ThisIsConflictPD { get; set; }
		public bool ThisIsDefaultPD { get; set; }
		public bool ThisIsOwnerPD { get; set; }
		public int DependencyPD { get; set; }
		public MFDependencyRelation DependencyRelation { get; set; }
		public MFAutomaticValueType AutomaticValueType { get; set; }
		public string AutomaticValue { get; set; } = "";
		public MFContentType ContentType { get; set; } = MFContentType.MFContentTypeGeneric;
		public MFUpdateType UpdateType { get; set; }
		public MFValueListSortingType ValueListSortingType { get; set; }
		public OwnerPropertyDef OwnerPropertyDef { get; set; } = new OwnerPropertyDef();
		public SearchConditions StaticFilter { get; set; } = new SearchConditions();
		public AccessControlList AccessControlList { get; set; } = new AccessControlList();

		internal PropertyDef Clone() { return (PropertyDef)MemberwiseClone(); }
	}

	[Serializable]
	public class OwnerPropertyDef
	{
		public int ID { get; set; }
		public bool IsRelationFiltering { get; set; }
		public MFDependencyRelation DependencyRelation { get; set; }
	}

	public interface IValueListItem
	{
		int ID { get; }
	}

	[Serializable]
	public class ValueListItem : IValueListItem
	{
		public int ID { get; set; }
		public int ValueListID { get; set; }
		public string Name { get; set; } = "";
		public string ItemGUID { get; set; } = "";
		public string DisplayID { get { return string.IsNullOrEmpty( ExternalRepositoryObjectID ) ? ID.ToString() : ExternalRepositoryObjectID; } }
		public bool Deleted { get; set; }
		public bool HasOwner { get; set; }
		public int OwnerID { get; set; }
		public bool HasParent { get; set; }
		public int ParentID { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public Array Icon { get; set; }
		public AccessControlList ACLForObjects { get; set; }
		public AutomaticPermissions AutomaticPermissionsForObjects { get; set; }

		internal ValueListItem Clone() { return (ValueListItem)MemberwiseClone(); }
	}

	[Serializable] public class ValueListItemClass : ValueListItem { }

	[Serializable]
	public class Workflow
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		internal string Alias { get; set; } = "";
		internal string GUID { get; set; } = "";
		public int ObjectClass { get; set; }
	}

	[Serializable]
	public class State
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		public bool Selectable { get; set; } = true;
		internal int Workflow { get; set; }
		internal string Alias { get; set; } = "";
		internal string GUID { get; set; } = "";
	}

	[Serializable]
	public class StateTransitionForClient
	{
		public int? ID { get; set; }
		public string Name { get; set; } = "";
		public int? FromState { get; set; }
		public int ToState { get; set; }
		public bool Selectable { get; set; } = true;
	}

	// A workflow transition as the vault keeps it.
	[Serializable]
	internal class StateTransition
	{
		public int ID, FromState, ToState;
		public string Name = "", Alias = "", GUID = "";
		public string SignatureMeaning, SignatureReason;
	}

	[Serializable]
	public class SignatureSettings
	{
		public string Meaning { get; set; } = "";
		public string Reason { get; set; } = "";
	}

	[Serializable]
	public class NamedACL
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		internal string Alias { get; set; } = "";
		public AccessControlList AccessControlList { get; set; } = new AccessControlList();
	}

	[Serializable]
	public class AccessControlEntryKey
	{
		public int UserOrGroupID { get; set; }
		public bool IsGroup { get; set; }
		public bool IsPseudoUser { get { return false; } }
		public bool HasConcreteUserOrGroupID { get { return true; } }

		public UserOrUserGroupIDs GetResolvedPseudoUserOrGroupIDs()
		{
			var ids = new UserOrUserGroupIDs();
			ids.Add( -1, new UserOrUserGroupID { UserOrGroupID = UserOrGroupID, UserOrGroupType = IsGroup ? 2 : 1 } );
			return ids;
		}
	}

	[Serializable]
	public class AccessControlEntryData
	{
		public MFPermission ReadPermission { get; set; }
		public MFPermission EditPermission { get; set; }
		public MFPermission DeletePermission { get; set; }
		public MFPermission ChangePermissionsPermission { get; set; }

		internal MFPermission For( MFObjectAccess access )
		{
			switch( access )
			{
				case MFObjectAccess.MFObjectAccessRead: return ReadPermission;
				case MFObjectAccess.MFObjectAccessDelete: return DeletePermission;
				case MFObjectAccess.MFObjectAccessChangePermissions: return ChangePermissionsPermission;
				default: return EditPermission;
			}
		}
	}

	[Serializable]
	public class AccessControlEntry
	{
		public int UserOrGroupID { get; set; }
		public bool IsGroup { get; set; }
		public MFPermission ReadPermission { get; set; }
		public MFPermission EditPermission { get; set; }
		public MFPermission DeletePermission { get; set; }
		public MFPermission ChangePermissionsPermission { get; set; }
	}

	[Serializable]
	public class AccessControlEntryContainer
	{
		internal readonly List<KeyValuePair<AccessControlEntryKey, AccessControlEntryData>> entries = new List<KeyValuePair<AccessControlEntryKey, AccessControlEntryData>>();

		public List<AccessControlEntryKey> GetKeys() { return entries.Select( e => e.Key ).ToList(); }

		public AccessControlEntryData At( AccessControlEntryKey key ) { return entries.First( e => e.Key.UserOrGroupID == key.UserOrGroupID && e.Key.IsGroup == key.IsGroup ).Value; }

		internal void Set( AccessControlEntryKey key, AccessControlEntryData data )
		{
			entries.RemoveAll( e => e.Key.UserOrGroupID == key.UserOrGroupID && e.Key.IsGroup == key.IsGroup );
			entries.Add( new KeyValuePair<AccessControlEntryKey, AccessControlEntryData>( key, data ) );
		}
	}

	[Serializable]
	public class AccessControlListComponent
	{
		public AccessControlEntryContainer AccessControlEntries { get; set; } = new AccessControlEntryContainer();
		public bool IsActive { get; set; } = true;
		public bool CanDeactivate { get; set; } = true;
		public int NamedACLLink { get; set; }
		public bool HasNamedACLLink { get { return NamedACLLink > 0; } }
		public bool HasCurrentUser { get { return false; } }
		public int CurrentUserBinding { get; set; }
		public bool HasCurrentUserBinding { get { return false; } }
		public bool HasPseudoUsers { get { return false; } }
	}

	[Serializable]
	public class AccessControlListComponentKey
	{
	}

	[Serializable]
	public class AccessControlListComponentContainer
	{
		internal readonly List<KeyValuePair<AccessControlListComponentKey, AccessControlListComponent>> components = new List<KeyValuePair<AccessControlListComponentKey, AccessControlListComponent>>();

		public int Count { get { return components.Count; } }
		public List<AccessControlListComponentKey> GetKeys() { return components.Select( c => c.Key ).ToList(); }
		public AccessControlListComponent At( AccessControlListComponentKey key ) { return components.First( c => c.Key == key ).Value; }
	}

	[Serializable]
	public class AccessControlList
	{
		public AccessControlListComponent CustomComponent { get; set; } = new AccessControlListComponent();
		public AccessControlListComponentContainer AutomaticComponents { get; set; } = new AccessControlListComponentContainer();
		public bool IsFullyAuthoritative { get; set; } = true;
		public int CheckedOutToUserID { get; set; }
		public bool HasCheckedOutToUserID { get { return CheckedOutToUserID > 0; } }

		public void Add( int index, AccessControlEntry entry )
		{
			CustomComponent.AccessControlEntries.Set(
				new AccessControlEntryKey { UserOrGroupID = entry.UserOrGroupID, IsGroup = entry.IsGroup },
				new AccessControlEntryData
				{
					ReadPermission = entry.ReadPermission, EditPermission = entry.EditPermission,
					DeletePermission = entry.DeletePermission, ChangePermissionsPermission = entry.ChangePermissionsPermission
				} );
		}

		public bool EqualTo( AccessControlList other )
		{
			return other != null && Describe() == other.Describe();
		}

		string Describe()
		{
			return CustomComponent.NamedACLLink + ":" + string.Join( ",", CustomComponent.AccessControlEntries.entries
				.OrderBy( e => e.Key.IsGroup ).ThenBy( e => e.Key.UserOrGroupID )
				.Select( e => ( e.Key.IsGroup ? "g" : "u" ) + e.Key.UserOrGroupID + "=" + (int)e.Value.ReadPermission + (int)e.Value.EditPermission + (int)e.Value.DeletePermission + (int)e.Value.ChangePermissionsPermission ) );
		}

		internal AccessControlList Clone()
		{
			var c = new AccessControlList { IsFullyAuthoritative = IsFullyAuthoritative, CheckedOutToUserID = CheckedOutToUserID };
			c.CustomComponent.NamedACLLink = CustomComponent.NamedACLLink;
			c.CustomComponent.IsActive = CustomComponent.IsActive;
			foreach( var e in CustomComponent.AccessControlEntries.entries )
				c.CustomComponent.AccessControlEntries.Set( e.Key, (AccessControlEntryData)e.Value.MemberwiseCloneData() );
			return c;
		}
	}

	internal static class AclExtensions
	{
		internal static object MemberwiseCloneData( this AccessControlEntryData d )
		{
			return new AccessControlEntryData { ReadPermission = d.ReadPermission, EditPermission = d.EditPermission, DeletePermission = d.DeletePermission, ChangePermissionsPermission = d.ChangePermissionsPermission };
		}
	}

	[Serializable]
	public class UserAccount
	{
		public int ID { get; set; }
		public string LoginName { get; set; } = "";
		public bool InternalUser { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public MFUserAccountVaultRole VaultRoles { get; set; } = MFUserAccountVaultRole.MFUserAccountVaultRoleDefaultRoles;

		internal UserAccount Clone() { return (UserAccount)MemberwiseClone(); }
	}

	[Serializable]
	public class UserGroup
	{
		public int ID { get; set; }
		public string Name { get; set; } = "";
		public IDs Members { get; set; } = new IDs();

		public void AddMember( int userOrGroupID ) { Members.Add( -1, userOrGroupID ); }

		internal UserGroup Clone()
		{
			var c = new UserGroup { ID = ID, Name = Name };
			c.Members.AddRange( Members );
			return c;
		}
	}

	[Serializable]
	public class UserGroupAdmin
	{
		public UserGroup UserGroup { get; set; } = new UserGroup();
	}

	[Serializable]
	public class LoginAccount
	{
		// The server names the account after its domain and user: DOMAIN\user, or the user name alone.
		public string AccountName { get { return string.IsNullOrEmpty( DomainName ) ? UserName : DomainName + "\\" + UserName; } }
		public string UserName { get; set; } = "";
		public string DomainName { get; set; } = "";
		public string FullName { get; set; } = "";
		public string EmailAddress { get; set; } = "";
		public MFLoginAccountType AccountType { get; set; } = MFLoginAccountType.MFLoginAccountTypeMFiles;
		public bool Enabled { get; set; } = true;
		public MFLicenseType LicenseType { get; set; } = MFLicenseType.MFLicenseTypeNamedUserLicense;
		public MFLoginServerRole ServerRoles { get; set; } = MFLoginServerRole.MFLoginServerRoleLogIn;

		internal LoginAccount Clone() { return (LoginAccount)MemberwiseClone(); }
	}
}
