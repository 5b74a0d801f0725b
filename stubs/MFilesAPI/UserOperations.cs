// Stand-in for the document server's COM API (MFilesAPI): users, user groups and the user's vault settings.
using System;
using System.Linq;

namespace MFilesAPI
{
	public class VaultUserOperations : VaultOperationsBase
	{
		internal VaultUserOperations( Vault vault ) : base( vault ) { }

		internal void CheckAdmin()
		{
			if( !vault.Info.FullControl )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
		}

		public UserAccount GetUserAccount( int id )
		{
			var s = Store;
			UserAccount u;
			lock( s.Lock )
				if( !s.Users.TryGetValue( id, out u ) )
					throw Errors.NotFoundError( "user " + id );
			return u.Clone();
		}

		public UserAccounts GetUserAccounts()
		{
			var s = Store;
			var result = new UserAccounts();
			lock( s.Lock )
				result.AddRange( s.Users.Values.Select( u => u.Clone() ) );
			return result;
		}

		public UserAccount AddUserAccount( UserAccount account )
		{
			CheckAdmin();
			var s = Store;
			lock( s.Lock )
			{
				if( s.Users.Values.Any( u => string.Equals( u.LoginName, account.LoginName, StringComparison.OrdinalIgnoreCase ) ) )
					throw Errors.Error( Errors.AlreadyExists, "The user account already exists." );
				var added = account.Clone();
				added.ID = s.Users.Keys.DefaultIfEmpty( 0 ).Max() + 1;
				s.Users[ added.ID ] = added;
				return added.Clone();
			}
		}

		public void ModifyUserAccount( UserAccount account )
		{
			CheckAdmin();
			var s = Store;
			lock( s.Lock )
			{
				if( !s.Users.ContainsKey( account.ID ) )
					throw Errors.NotFoundError( "user " + account.ID );
				s.Users[ account.ID ] = account.Clone();
			}
		}

		public LoginAccount GetLoginAccountOfUser( int id )
		{
			var user = GetUserAccount( id );
			lock( ServerStore.Instance )
			{
				var login = ServerStore.Instance.Logins.FirstOrDefault( l => string.Equals( l.Account.AccountName, user.LoginName, StringComparison.OrdinalIgnoreCase ) );
				if( login == null )
					throw Errors.NotFoundError( "login account of user " + id );
				return login.Account.Clone();
			}
		}

		// The login accounts of the server that have a user in this vault.
		public LoginAccounts GetLoginAccounts()
		{
			var s = Store;
			var result = new LoginAccounts();
			lock( ServerStore.Instance )
				result.AddRange( ServerStore.Instance.Logins.Where( l => s.Users.Values.Any( u => string.Equals( u.LoginName, l.Account.AccountName, StringComparison.OrdinalIgnoreCase ) ) ).Select( l => l.Account.Clone() ) );
			return result;
		}
	}

	public class VaultUserOperationsEx : VaultOperationsBase
	{
		internal VaultUserOperationsEx( Vault vault ) : base( vault ) { }

		public UserAccounts SearchForUserAccount( string loginName )
		{
			var s = Store;
			var result = new UserAccounts();
			lock( s.Lock )
				result.AddRange( s.Users.Values.Where( u => string.Equals( u.LoginName, loginName, StringComparison.OrdinalIgnoreCase ) ).Select( u => u.Clone() ) );
			return result;
		}

		public void AddMemberToUserGroup( int group, int member )
		{
			vault.UserOperations.CheckAdmin();
			var g = VaultUserGroupOperations.Find( Store, group );
			lock( Store.Lock )
				if( g.Members.IndexOf( member ) < 0 )
					g.AddMember( member );
		}

		public void RemoveMemberFromUserGroup( int group, int member )
		{
			vault.UserOperations.CheckAdmin();
			var g = VaultUserGroupOperations.Find( Store, group );
			lock( Store.Lock )
			{
				int i = g.Members.IndexOf( member );
				if( i < 0 )
					throw Errors.NotFoundError( "member " + member + " of group " + group );
				g.Members.Remove( i );
			}
		}
	}

	public class VaultUserGroupOperations : VaultOperationsBase
	{
		internal VaultUserGroupOperations( Vault vault ) : base( vault ) { }

		internal static UserGroup Find( VaultStore s, int id )
		{
			UserGroup g;
			lock( s.Lock )
				if( !s.Groups.TryGetValue( id, out g ) )
					throw Errors.NotFoundError( "user group " + id );
			return g;
		}

		public UserGroup GetUserGroup( int id ) { return Find( Store, id ).Clone(); }

		public UserGroupAdmin GetUserGroupAdmin( int id ) { return new UserGroupAdmin { UserGroup = GetUserGroup( id ) }; }

		public UserGroupsAdmin GetUserGroupsAdmin()
		{
			var result = new UserGroupsAdmin();
			foreach( int id in Store.Groups.Keys.ToList() )
				result.Add( -1, GetUserGroupAdmin( id ) );
			return result;
		}

		public int GetUserGroupIDByAlias( string alias )
		{
			var g = Store.Groups.Values.FirstOrDefault( x => string.Equals( x.Name, alias, StringComparison.OrdinalIgnoreCase ) );
			return g == null ? -1 : g.ID;
		}

		public UserGroupAdmin AddUserGroupAdmin( UserGroupAdmin group )
		{
			vault.UserOperations.CheckAdmin();
			var s = Store;
			lock( s.Lock )
			{
				var added = group.UserGroup.Clone();
				added.ID = s.Groups.Keys.DefaultIfEmpty( 0 ).Max() + 1;
				s.Groups[ added.ID ] = added;
				return new UserGroupAdmin { UserGroup = added.Clone() };
			}
		}

		public void UpdateUserGroupAdmin( UserGroupAdmin group )
		{
			vault.UserOperations.CheckAdmin();
			var s = Store;
			lock( s.Lock )
			{
				Find( s, group.UserGroup.ID );
				s.Groups[ group.UserGroup.ID ] = group.UserGroup.Clone();
			}
		}

		public void RemoveUserGroupAdmin( int id )
		{
			vault.UserOperations.CheckAdmin();
			var s = Store;
			lock( s.Lock )
			{
				Find( s, id );
				s.Groups.Remove( id );
			}
		}
	}

	public class VaultUserSettingOperations : VaultOperationsBase
	{
		internal VaultUserSettingOperations( Vault vault ) : base( vault ) { }

		public short GetVaultLanguage()
		{
			var s = Store;
			short language;
			lock( s.Lock )
				return s.UserLanguages.TryGetValue( UserID.ToString(), out language ) ? language : (short)0;
		}

		public void ChangeVaultLanguage( short language )
		{
			if( !vault.VaultLanguages.Any( l => l.ID == language ) )
				throw Errors.NotFoundError( "language " + language );
			var s = Store;
			lock( s.Lock )
				s.UserLanguages[ UserID.ToString() ] = language;
		}

		public string GetVaultLanguageCode()
		{
			short id = GetVaultLanguage();
			return vault.VaultLanguages.First( l => l.ID == id ).LanguageCode;
		}
	}
}
