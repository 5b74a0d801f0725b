// Stand-in for the document server (MFilesAPI): reads the seed data file into the in-memory server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace MFilesAPI
{
	internal static class Seed
	{
		// The property definitions every vault of the server has.
		static readonly object[][] builtInPropertyDefs =
		{
			new object[] { 0, "Name or title", MFDataType.MFDatatypeText, 0 },
			new object[] { 20, "Created", MFDataType.MFDatatypeTimestamp, 0 },
			new object[] { 21, "Last modified", MFDataType.MFDatatypeTimestamp, 0 },
			new object[] { 22, "Single file", MFDataType.MFDatatypeBoolean, 0 },
			new object[] { 23, "Last modified by", MFDataType.MFDatatypeLookup, (int)MFBuiltInValueList.MFBuiltInValueListUsers },
			new object[] { 25, "Created by", MFDataType.MFDatatypeLookup, (int)MFBuiltInValueList.MFBuiltInValueListUsers },
			new object[] { 27, "Deleted", MFDataType.MFDatatypeTimestamp, 0 },
			new object[] { 33, "Version comment", MFDataType.MFDatatypeMultiLineText, 0 },
			new object[] { 36, "Additional classes", MFDataType.MFDatatypeMultiSelectLookup, (int)MFBuiltInValueList.MFBuiltInValueListClasses },
			new object[] { 37, "Is template", MFDataType.MFDatatypeBoolean, 0 },
			new object[] { 38, "Workflow", MFDataType.MFDatatypeLookup, (int)MFBuiltInValueList.MFBuiltInValueListWorkflows },
			new object[] { 39, "State", MFDataType.MFDatatypeLookup, (int)MFBuiltInValueList.MFBuiltInValueListStates },
			new object[] { 44, "Assigned to", MFDataType.MFDatatypeMultiSelectLookup, (int)MFBuiltInValueList.MFBuiltInValueListUsers },
			new object[] { 45, "Marked as complete by", MFDataType.MFDatatypeMultiSelectLookup, (int)MFBuiltInValueList.MFBuiltInValueListUsers },
			new object[] { 46, "Marked as rejected by", MFDataType.MFDatatypeMultiSelectLookup, (int)MFBuiltInValueList.MFBuiltInValueListUsers },
			new object[] { 100, "Class", MFDataType.MFDatatypeLookup, (int)MFBuiltInValueList.MFBuiltInValueListClasses },
		};

		// The value lists every vault of the server has, whose items come from the structure.
		static readonly object[][] builtInValueLists =
		{
			new object[] { (int)MFBuiltInValueList.MFBuiltInValueListClasses, "Class", "Classes" },
			new object[] { (int)MFBuiltInValueList.MFBuiltInValueListUsers, "User", "Users" },
			new object[] { (int)MFBuiltInValueList.MFBuiltInValueListWorkflows, "Workflow", "Workflows" },
			new object[] { (int)MFBuiltInValueList.MFBuiltInValueListStates, "State", "States" },
			new object[] { (int)MFBuiltInValueList.MFBuiltInValueListUserGroups, "User group", "User groups" },
		};

		internal static ServerStore Load( string path )
		{
			var server = new ServerStore();
			if( !File.Exists( path ) )
				throw Errors.Error( Errors.VaultOffline, "The server's seed data file was not found: " + path );
			var root = JObject.Parse( File.ReadAllText( path ) );
			using( var sha = System.Security.Cryptography.SHA256.Create() )
				server.SeedKey = sha.ComputeHash( File.ReadAllBytes( path ) );
			// The server's version: MFILESAPI_SERVER_VERSION (major.minor.build.patch) lets one process stand for an upgraded server.
			var version = System.Version.Parse( Environment.GetEnvironmentVariable( "MFILESAPI_SERVER_VERSION" ) ?? "23.1.0.0" );
			server.Version = new MFilesVersion { Major = version.Major, Minor = version.Minor, Build = Math.Max( 0, version.Build ), Patch = Math.Max( 0, version.Revision ) };
			server.MailFolder = Environment.GetEnvironmentVariable( "MFILESAPI_MAIL" );
			if( string.IsNullOrEmpty( server.MailFolder ) )
				server.MailFolder = Path.Combine( Path.GetTempPath(), "mfilesapi-mail" );
			foreach( JObject l in Items( root, "loginAccounts" ) )
			{
				var account = new LoginAccount
				{
					UserName = User( Str( l, "accountName" ) ), FullName = Str( l, "fullName" ),
					EmailAddress = Str( l, "email" ), DomainName = Str( l, "domain" ), Enabled = (bool?)l[ "enabled" ] ?? true,
					AccountType = Str( l, "type" ) == "Windows" ? MFLoginAccountType.MFLoginAccountTypeWindows : MFLoginAccountType.MFLoginAccountTypeMFiles,
					ServerRoles = MFLoginServerRole.MFLoginServerRoleLogIn | ( (bool?)l[ "systemAdministrator" ] == true ? MFLoginServerRole.MFLoginServerRoleSystemAdministrator : 0 )
				};
				server.Logins.Add( new LoginRecord { Account = account, Password = Str( l, "password" ) } );
			}
			foreach( JObject t in Items( root, "authenticationTokens" ) )
				server.PluginTokens[ Str( t, "plugin" ) + "|" + Str( t, "token" ) ] = User( Str( t, "account" ) );
			foreach( JObject v in Items( root, "vaults" ) )
				server.Vaults.Add( LoadVault( v, Path.GetDirectoryName( Path.GetFullPath( path ) ) ) );
			return server;
		}

		// A repository's folder is named relative to the seed file's folder.
		static VaultStore LoadVault( JObject v, string folder )
		{
			var vault = new VaultStore { Guid = "{" + Str( v, "guid" ).Trim( '{', '}' ).ToUpperInvariant() + "}", Name = Str( v, "name" ) };
			foreach( var pd in builtInPropertyDefs )
				vault.PropertyDefs[ (int)pd[ 0 ] ] = new PropertyDef { ID = (int)pd[ 0 ], Name = (string)pd[ 1 ], DataType = (MFDataType)pd[ 2 ], ValueList = (int)pd[ 3 ], Predefined = true };
			foreach( var vl in builtInValueLists )
				vault.ObjTypes[ (int)vl[ 0 ] ] = new ObjType { ID = (int)vl[ 0 ], NameSingular = (string)vl[ 1 ], NamePlural = (string)vl[ 2 ], AllowAdding = false, GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}" };
			foreach( JObject u in Items( v, "users" ) )
			{
				var roles = Str( v: u, name: "role" ) == "FullControl" ? MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl : MFUserAccountVaultRole.MFUserAccountVaultRoleDefaultRoles;
				vault.Users[ (int)u[ "id" ] ] = new UserAccount { ID = (int)u[ "id" ], LoginName = User( Str( u, "loginName" ) ), VaultRoles = roles };
			}
			foreach( JObject g in Items( v, "userGroups" ) )
			{
				var group = new UserGroup { ID = (int)g[ "id" ], Name = Str( g, "name" ) };
				foreach( var m in Items( g, "members" ) )
					group.AddMember( (int)m );
				vault.Groups[ group.ID ] = group;
			}
			foreach( JObject t in Items( v, "objectTypes" ) )
			{
				var ot = new ObjType
				{
					ID = (int)t[ "id" ], NameSingular = Str( t, "name" ), NamePlural = Str( t, "namePlural" ), Alias = Str( t, "alias" ),
					RealObjectType = (bool?)t[ "real" ] ?? true, CanHaveFiles = (bool?)t[ "canHaveFiles" ] ?? false,
					HasOwnerType = t[ "owner" ] != null, OwnerType = (int?)t[ "owner" ] ?? 0, OwnerPropertyDef = (int?)t[ "ownerPropertyDef" ] ?? 0,
					GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}"
				};
				if( ot.NamePlural.Length == 0 )
					ot.NamePlural = ot.NameSingular;
				vault.ObjTypes[ ot.ID ] = ot;
				vault.AddAlias( ot.RealObjectType ? MFMetadataStructureItem.MFMetadataStructureItemObjectType : MFMetadataStructureItem.MFMetadataStructureItemValueList, ot.Alias, ot.ID );
				if( !ot.RealObjectType )
				{
					vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemValueList, ot.Alias, ot.ID );
					vault.ValueListItems[ ot.ID ] = Items( t, "items" ).Cast<JObject>()
						.Select( i => new ValueListItem { ID = (int)i[ "id" ], ValueListID = ot.ID, Name = Str( i, "name" ), ItemGUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}" } ).ToList();
				}
				else
					vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemValueList, ot.Alias, ot.ID );
			}
			foreach( JObject p in Items( v, "propertyDefs" ) )
			{
				MFDataType dataType;
				Enum.TryParse( "MFDatatype" + Str( p, "dataType" ), out dataType );
				var pd = new PropertyDef
				{
					ID = (int)p[ "id" ], Name = Str( p, "name" ), Alias = Str( p, "alias" ), DataType = dataType,
					ValueList = (int?)p[ "valueList" ] ?? 0, GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}"
				};
				vault.PropertyDefs[ pd.ID ] = pd;
			}
			foreach( var pd in vault.PropertyDefs.Values )
				vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemPropertyDef, pd.Alias, pd.ID );
			foreach( JObject w in Items( v, "workflows" ) )
			{
				var wf = new Workflow { ID = (int)w[ "id" ], Name = Str( w, "name" ), Alias = Str( w, "alias" ), GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}" };
				vault.Workflows[ wf.ID ] = wf;
				vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemWorkflow, wf.Alias, wf.ID );
				foreach( JObject s in Items( w, "states" ) )
				{
					var state = new State { ID = (int)s[ "id" ], Name = Str( s, "name" ), Workflow = wf.ID, Alias = Str( s, "alias" ) };
					vault.States[ state.ID ] = state;
					vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemState, state.Alias, state.ID );
				}
				foreach( JObject s in Items( w, "transitions" ) )
				{
					var tr = new StateTransition
					{
						ID = (int)s[ "id" ], Name = Str( s, "name" ), FromState = (int)s[ "from" ], ToState = (int)s[ "to" ], Alias = Str( s, "alias" ),
						SignatureMeaning = (string)s[ "signatureMeaning" ], SignatureReason = (string)s[ "signatureReason" ]
					};
					vault.Transitions[ tr.ID ] = tr;
					vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemStateTransition, tr.Alias, tr.ID );
				}
			}
			foreach( JObject c in Items( v, "classes" ) )
			{
				var oc = new ObjectClass
				{
					ID = (int)c[ "id" ], Name = Str( c, "name" ), Alias = Str( c, "alias" ), ObjectType = (int?)c[ "objectType" ] ?? 0,
					NamePropertyDef = (int?)c[ "namePropertyDef" ] ?? 0, Workflow = (int?)c[ "workflow" ] ?? 0, ForceWorkflow = (bool?)c[ "forceWorkflow" ] ?? false,
					GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}"
				};
				foreach( JObject a in Items( c, "properties" ) )
					oc.AssociatedPropertyDefs.Add( -1, new AssociatedPropertyDef { PropertyDef = (int)a[ "id" ], Required = (bool?)a[ "required" ] ?? false } );
				string assignment = Str( c, "assignment" );
				if( assignment.Length > 0 )
					oc.AdditionalClassInfo = new AdditionalClassInfo
					{
						InfoType = MFAdditionalClassInfoType.MFAdditionalClassInfoTypeAssignment,
						AssignmentClassInfo = new AssignmentClassInfo { AssignmentType = assignment == "approval" ? MFAssignmentType.MFAssignmentTypeApprovalRequests : MFAssignmentType.MFAssignmentTypeTasks }
					};
				vault.Classes[ oc.ID ] = oc;
				vault.AddAlias( MFMetadataStructureItem.MFMetadataStructureItemClass, oc.Alias, oc.ID );
				if( oc.Workflow > 0 && vault.Workflows.ContainsKey( oc.Workflow ) )
					vault.Workflows[ oc.Workflow ].ObjectClass = oc.ID;
			}
			foreach( var ot in vault.ObjTypes.Values.Where( t => t.RealObjectType ) )
			{
				var first = vault.Classes.Values.FirstOrDefault( c => c.ObjectType == ot.ID );
				if( first != null )
					first.DefaultClass = true;
			}
			foreach( JObject g in Items( v, "classGroups" ) )
			{
				var cg = new ClassGroup { ID = (int)g[ "id" ], Name = Str( g, "name" ) };
				foreach( var m in Items( g, "classes" ) )
					cg.Members.Add( -1, (int)m );
				vault.ClassGroups[ cg.ID ] = cg;
			}
			foreach( JObject a in Items( v, "namedACLs" ) )
			{
				var acl = new NamedACL { ID = (int)a[ "id" ], Name = Str( a, "name" ), Alias = Str( a, "alias" ), AccessControlList = Acl( a ) };
				vault.NamedACLs[ acl.ID ] = acl;
			}
			foreach( JObject w in Items( v, "views" ) )
			{
				var view = new View { ID = (int)w[ "id" ], Name = Str( w, "name" ), Common = true };
				foreach( JObject c in Items( w, "conditions" ) )
					view.SearchConditions.Add( -1, Condition( c ) );
				foreach( JObject c in Items( w, "levels" ) )
				{
					var level = new ExpressionEx();
					level.Expression.DataPropertyValuePropertyDef = (int)c[ "propertyDef" ];
					view.Levels.Add( -1, level );
				}
				vault.Views[ view.ID ] = view;
			}
			foreach( JObject n in Items( v, "namedValues" ) )
			{
				MFNamedValueType type;
				Enum.TryParse( Str( n, "type" ), out type );
				var values = new NamedValues();
				foreach( var kv in (JObject)n[ "values" ] ?? new JObject() )
					values[ kv.Key ] = kv.Value.Type == JTokenType.String ? (string)kv.Value : kv.Value.ToString( Newtonsoft.Json.Formatting.None );
				VaultNamedValueStorageOperations.Seed( vault, type, Str( n, "namespace" ), values );
			}
			var report = (JObject)v[ "reportAccount" ];
			if( report != null )
				vault.ReportCredentials[ 0 ] = new KeyValuePair<string, string>( Str( report, "userName" ), Str( report, "password" ) );
			foreach( JObject r in Items( v, "repositories" ) )
			{
				var repository = new RepositoryRecord { ID = Str( r, "id" ), Name = Str( r, "name" ), Folder = Path.Combine( folder, Str( r, "folder" ) ) };
				foreach( JObject a in Items( r, "accounts" ) )
					repository.Accounts[ Str( a, "userName" ) ] = Str( a, "password" );
				vault.Repositories.Add( repository );
			}
			foreach( JObject a in Items( v, "applications" ) )
				vault.Applications.Add( Application( a ) );
			foreach( JObject r in Items( v, "notificationRules" ) )
				vault.NotificationRules.Add( new KeyNamePair { Key = (int)r[ "id" ], Name = Str( r, "name" ) } );
			foreach( JObject o in Items( v, "objects" ) )
				LoadObject( vault, o );
			return vault;
		}

		static void LoadObject( VaultStore vault, JObject o )
		{
			int type = (int?)o[ "type" ] ?? 0;
			var record = new ObjectRecord { Type = type, ID = (int?)o[ "id" ] ?? vault.NextId() };
			int user = (int?)o[ "createdBy" ] ?? vault.Users.Keys.DefaultIfEmpty( 1 ).First();
			var version = new VersionRecord { Version = 1, ModifiedBy = user };
			var props = version.Properties;
			props.Set( Property( vault, 100, new Lookup { Item = (int?)o[ "class" ] ?? 0 } ) );
			props.Set( Property( vault, 0, Str( o, "title" ) ) );
			foreach( var p in (JObject)o[ "properties" ] ?? new JObject() )
			{
				int id = int.Parse( p.Key );
				var pd = vault.PropertyDefs[ id ];
				object value = pd.DataType == MFDataType.MFDatatypeMultiSelectLookup ? (object)p.Value.Select( x => (int)x ).ToArray() : ( (JValue)p.Value ).Value;
				props.Set( Property( vault, id, value ) );
			}
			foreach( JObject f in Items( o, "files" ) )
			{
				var file = new FileData
				{
					ID = vault.NextId(), Version = 1, Title = Str( f, "title" ), Extension = Str( f, "extension" ),
					Content = Encoding.UTF8.GetBytes( Str( f, "content" ) ), Guid = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}",
					Created = DateTime.UtcNow, Changed = DateTime.UtcNow
				};
				version.Files.Add( file );
				vault.FileOwners[ file.ID ] = record;
			}
			version.SingleFile = type == 0 && version.Files.Count == 1;
			record.Versions.Add( version );
			ObjectStore.StampVersion( vault, record, version, user );
			vault.Objects[ VaultStore.Key( type, record.ID ) ] = record;
		}

		static PropertyValue Property( VaultStore vault, int id, object value )
		{
			var pv = new PropertyValue { PropertyDef = id };
			pv.TypedValue.SetValue( vault.PropertyDefs[ id ].DataType, value );
			return pv;
		}

		internal static SearchCondition Condition( JObject c )
		{
			var sc = new SearchCondition();
			MFConditionType ct;
			Enum.TryParse( "MFConditionType" + ( Str( c, "condition" ).Length > 0 ? Str( c, "condition" ) : "Equal" ), out ct );
			sc.ConditionType = ct;
			if( c[ "propertyDef" ] != null )
				sc.Expression.DataPropertyValuePropertyDef = (int)c[ "propertyDef" ];
			else
			{
				MFStatusType st;
				Enum.TryParse( "MFStatusType" + Str( c, "status" ), out st );
				sc.Expression.SetStatusValueExpression( st, null );
			}
			var value = ( (JValue)c[ "value" ] )?.Value;
			sc.TypedValue.SetValue( value is long ? MFDataType.MFDatatypeInteger : value is bool ? MFDataType.MFDatatypeBoolean : MFDataType.MFDatatypeText, value );
			return sc;
		}

		// A vault application's package: a zip of the files the seed lists (appdef.xml and its modules).
		static ApplicationRecord Application( JObject a )
		{
			byte[] package;
			using( var zip = new MemoryStream() )
			{
				using( var archive = new System.IO.Compression.ZipArchive( zip, System.IO.Compression.ZipArchiveMode.Create, true ) )
					foreach( var f in (JObject)a[ "files" ] ?? new JObject() )
						using( var w = new StreamWriter( archive.CreateEntry( f.Key ).Open(), new UTF8Encoding( false ) ) )
							w.Write( (string)f.Value );
				package = zip.ToArray();
			}
			string hash;
			using( var sha = System.Security.Cryptography.SHA256.Create() )
				hash = BitConverter.ToString( sha.ComputeHash( package ) ).Replace( "-", "" );
			return new ApplicationRecord { Info = new CustomApplication { ID = Str( a, "id" ), Version = Str( a, "version" ), ChecksumHash = hash }, Package = package };
		}

		static AccessControlList Acl( JObject a )
		{
			var acl = new AccessControlList();
			foreach( JObject e in Items( a, "entries" ) )
			{
				var allow = MFPermission.MFPermissionAllow;
				bool edit = (bool?)e[ "edit" ] ?? false;
				acl.Add( -1, new AccessControlEntry
				{
					UserOrGroupID = (int)e[ "id" ], IsGroup = (bool?)e[ "group" ] ?? false, ReadPermission = allow,
					EditPermission = edit ? allow : MFPermission.MFPermissionNotSet, DeletePermission = edit ? allow : MFPermission.MFPermissionNotSet,
					ChangePermissionsPermission = (bool?)e[ "full" ] == true ? allow : MFPermission.MFPermissionNotSet
				} );
			}
			return acl;
		}

		// "{ProcessUser}" names the account this process runs as: the Windows account the web server signs in with.
		static string User( string name ) { return name.Replace( "{ProcessUser}", Environment.UserName ); }

		static IEnumerable<JToken> Items( JObject o, string name ) { return (IEnumerable<JToken>)o[ name ] ?? new JArray(); }

		static string Str( JObject v, string name ) { return (string)v[ name ] ?? ""; }
	}
}
