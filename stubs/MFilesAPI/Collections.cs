// Stand-in for the document server's COM API (MFilesAPI): 1-based collections (Add(-1, x) appends).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MFilesAPI
{
	[Serializable]
	public class ComCollection<T> : IEnumerable<T>
	{
		internal readonly List<T> items = new List<T>();

		public int Count { get { return items.Count; } }

		public T this[ int index ]
		{
			get { return items[ index - 1 ]; }
			set { items[ index - 1 ] = value; }
		}

		// Stores a copy, as callers reuse one item for several Add calls.
		public void Add( int index, T item )
		{
			if( item is ICloneable c )
				item = (T)c.Clone();
			if( index < 0 || index > items.Count )
				items.Add( item );
			else
				items.Insert( index == 0 ? 0 : index - 1, item );
		}

		public void Remove( int index ) { items.RemoveAt( index - 1 ); }

		// 1-based position of the item, -1 when absent.
		public int IndexOf( T item )
		{
			int i = items.IndexOf( item );
			return i < 0 ? -1 : i + 1;
		}

		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

		internal void AddRange( IEnumerable<T> values ) { items.AddRange( values ); }
	}

	[Serializable] public class Strings : ComCollection<string> { }
	[Serializable] public class StringsClass : Strings { }
	[Serializable] public class IDs : ComCollection<int> { }
	[Serializable] public class IDsClass : IDs { }
	[Serializable] public class ObjIDs : ComCollection<ObjID> { }
	[Serializable] public class ObjIDsClass : ObjIDs { }
	[Serializable] public class ObjVers : ComCollection<ObjVer> { }
	[Serializable] public class ObjVersClass : ObjVers { }
	[Serializable] public class FileVers : ComCollection<FileVer> { }
	[Serializable] public class TypedValues : ComCollection<TypedValue> { }
	[Serializable] public class KeyNamePairs : ComCollection<KeyNamePair> { }
	[Serializable] public class PropertyDefOrObjectTypes : ComCollection<PropertyDefOrObjectType> { }
	[Serializable] public class PropertyDefOrObjectTypesClass : PropertyDefOrObjectTypes { }
	[Serializable] public class ObjTypes : ComCollection<ObjType> { }
	[Serializable] public class ObjectClasses : ComCollection<ObjectClass> { }
	[Serializable] public class PropertyDefs : ComCollection<PropertyDef> { }
	[Serializable] public class AssociatedPropertyDefs : ComCollection<AssociatedPropertyDef> { }
	[Serializable] public class ClassGroups : ComCollection<ClassGroup> { }
	[Serializable] public class ValueListItems : ComCollection<ValueListItem> { }
	[Serializable] public class Workflows : ComCollection<Workflow> { }
	[Serializable] public class States : ComCollection<State> { }
	[Serializable] public class StateTransitionsForClient : ComCollection<StateTransitionForClient> { }
	[Serializable] public class NamedACLs : ComCollection<NamedACL> { }
	[Serializable] public class Views : ComCollection<View> { }
	[Serializable] public class UserAccounts : ComCollection<UserAccount> { }
	[Serializable] public class LoginAccounts : ComCollection<LoginAccount> { }
	[Serializable] public class UserGroupsAdmin : ComCollection<UserGroupAdmin> { }
	[Serializable] public class VaultsOnServer : ComCollection<VaultOnServer> { }
	[Serializable] public class ObjectFiles : ComCollection<ObjectFile> { }
	[Serializable]
	public class ObjectVersions : ComCollection<ObjectVersion>
	{
		public void Sort( IComparer comparer ) { items.Sort( ( a, b ) => comparer.Compare( a, b ) ); }
	}

	[Serializable] public class ObjectVersionsClass : ObjectVersions { }
	[Serializable] public class VersionComments : ComCollection<VersionComment> { }
	[Serializable] public class PropertyValuesForDisplay : ComCollection<PropertyValueForDisplay> { }
	[Serializable] public class PropertyValueIconClues : ComCollection<PropertyValueIconClue> { }
	[Serializable] public class PropertyValueSuggestions : ComCollection<PropertyValueSuggestion> { }
	[Serializable] public class PropertyValuesOfMultipleObjects : ComCollection<PropertyValues> { }
	[Serializable] public class ObjectVersionAndPropertiesOfMultipleObjects : ComCollection<ObjectVersionAndProperties> { }
	[Serializable] public class SetPropertiesParamsOfMultipleObjects : ComCollection<SetPropertiesParams> { }
	[Serializable] public class SetPropertiesParamsOfMultipleObjectsClass : SetPropertiesParamsOfMultipleObjects { }
	[Serializable] public class SharedLinkInfos : ComCollection<SharedLinkInfo> { }
	[Serializable]
	public class FolderDefs : ComCollection<FolderDef>
	{
		// The path as JSON: one entry per folder level.
		public string ToJSON( MFilesVersion version )
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject( items.Select( d => new
			{
				type = (int)d.FolderDefType, view = d.View, folder = d.TraditionalFolder, external = d.ExternalFolder,
				dataType = d.PropertyFolder == null ? 0 : (int)d.PropertyFolder.DataType, value = d.PropertyFolder?.Serialized()
			} ) );
		}

		public void FromJSON( string json, MFilesVersion version )
		{
			items.Clear();
			foreach( Newtonsoft.Json.Linq.JObject o in Newtonsoft.Json.Linq.JArray.Parse( json ) )
			{
				var def = new FolderDef();
				switch( (MFFolderDefType)(int)o[ "type" ] )
				{
					case MFFolderDefType.MFFolderDefTypeViewFolder: def.SetView( (int)o[ "view" ] ); break;
					case MFFolderDefType.MFFolderDefTypeTraditionalFolder: def.SetTraditionalFolder( (int)o[ "folder" ] ); break;
					case MFFolderDefType.MFFolderDefTypeExternalView: def.SetExternalView( (string)o[ "external" ][ "ExternalRepositoryName" ], (string)o[ "external" ][ "ID" ] ); break;
					default:
						var dataType = (MFDataType)(int)o[ "dataType" ];
						var tv = new TypedValue();
						string value = (string)o[ "value" ];
						if( string.IsNullOrEmpty( value ) )
							tv.SetValueToNULL( dataType );
						else if( dataType == MFDataType.MFDatatypeMultiSelectLookup )
							tv.SetValue( dataType, value.Split( ';' ).Select( int.Parse ).ToArray() );
						else
							tv.SetValue( dataType, value );
						def.SetPropertyFolder( tv );
						break;
				}
				items.Add( def );
			}
		}
	}

	[Serializable] public class FolderDefsClass : FolderDefs { }
	[Serializable] public class FolderListingColumns : ComCollection<FolderListingColumn> { }
	[Serializable] public class FolderListingColumnSortings : ComCollection<FolderListingColumnSorting> { }
	[Serializable] public class ExtensionAuthenticationTargets : ComCollection<ExtensionAuthenticationTarget> { }
	[Serializable] public class ExtensionAuthenticationStatuses : ComCollection<ExtensionAuthenticationStatus> { }
	[Serializable] public class PluginInfos : ComCollection<PluginInfo> { }
	[Serializable] public class CustomApplications : ComCollection<CustomApplication> { }
	[Serializable] public class VaultServerAttachments : ComCollection<string> { }
	[Serializable] public class Languages : ComCollection<Language> { }
	[Serializable] public class UserOrUserGroupIDs : ComCollection<UserOrUserGroupID> { }

	[Serializable]
	public class ValueListItemSearchResults : ComCollection<ValueListItem>
	{
		public bool MoreResults { get; internal set; }
	}

	[Serializable]
	public class FolderContentItems : ComCollection<FolderContentItem>
	{
		public bool MoreResults { get; internal set; }
	}
}
