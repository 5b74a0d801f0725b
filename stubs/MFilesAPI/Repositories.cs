// Stand-in for the document server's COM API (MFilesAPI): the content of external repositories. A seeded repository is a
// folder on disk; its external views are that folder and its subfolders, which list their subfolders (external views) and
// files (unmanaged objects of one file each). An item's ID is its path in the folder with "|" between the names.
using System;
using System.IO;
using System.Linq;

namespace MFilesAPI
{
	internal static class Repositories
	{
		internal static RepositoryRecord Find( VaultStore s, string repository )
		{
			return s.Repositories.FirstOrDefault( r => r.ID == repository ) ?? throw Errors.NotFoundError( "repository " + repository );
		}

		// The folder or file of an ID, for a user signed in to the repository.
		static string FullPath( VaultStore s, int user, string repository, string id )
		{
			var r = Find( s, repository );
			lock( s.Lock )
				if( !r.SignedIn.ContainsKey( user ) )
					throw Errors.Error( Errors.AuthenticationFailed, "Not signed in to the repository " + r.Name + "." );
			char separator = Path.DirectorySeparatorChar;
			string root = Path.GetFullPath( r.Folder ).TrimEnd( separator ) + separator;
			string path = Path.GetFullPath( root + ( id ?? "" ).Replace( '|', separator ) );
			if( !( path + separator ).StartsWith( root, StringComparison.Ordinal ) )
				throw Errors.NotFoundError( id + " in repository " + repository );
			return path;
		}

		internal static ExternalView View( VaultStore s, string repository, string id )
		{
			var r = Find( s, repository );
			return new ExternalView { ID = id, ExternalRepositoryName = r.ID, IconID = r.ID, DisplayName = id.Length == 0 ? r.Name : id.Substring( id.LastIndexOf( '|' ) + 1 ) };
		}

		internal static FolderContentItems Contents( VaultStore s, int user, ExternalViewID view )
		{
			string folder = FullPath( s, user, view.ExternalRepositoryName, view.ID );
			if( !Directory.Exists( folder ) )
				throw Errors.NotFoundError( "external view " + view.ID );
			string prefix = view.ID.Length == 0 ? "" : view.ID + "|";
			var result = new FolderContentItems();
			foreach( var d in Directory.GetDirectories( folder ).OrderBy( d => d ) )
				result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeExternalView, ExternalView = View( s, view.ExternalRepositoryName, prefix + Path.GetFileName( d ) ) } );
			foreach( var f in Directory.GetFiles( folder ).OrderBy( f => f ) )
				result.Add( -1, new FolderContentItem { FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeObjectVersion, ObjectVersion = Object( s, user, new ObjID { ExternalRepositoryName = view.ExternalRepositoryName, ExternalRepositoryObjectID = prefix + Path.GetFileName( f ) } ) } );
			return result;
		}

		internal static ObjectVersion Object( VaultStore s, int user, ObjID objID )
		{
			string path = FullPath( s, user, objID.ExternalRepositoryName, objID.ExternalRepositoryObjectID );
			if( !File.Exists( path ) )
				throw Errors.NotFoundError( "object " + objID.ExternalRepositoryObjectID + " of repository " + objID.ExternalRepositoryName );
			var ov = new ObjectVersion
			{
				Title = Path.GetFileNameWithoutExtension( path ), SingleFile = true, ThisVersionLatestToThisUser = true,
				CreatedUtc = File.GetCreationTimeUtc( path ), LastModifiedUtc = File.GetLastWriteTimeUtc( path )
			};
			ov.ObjVer.ObjID = objID.Clone();
			ov.Files.Add( -1, new ObjectFile
			{
				Title = ov.Title, Extension = Path.GetExtension( path ).TrimStart( '.' ), LogicalSize = new FileInfo( path ).Length, ExternalRepositoryFileID = objID.ExternalRepositoryObjectID,
				CreationTimeUtc = ov.CreatedUtc, LastWriteTimeUtc = ov.LastModifiedUtc, ChangeTimeUtc = ov.LastModifiedUtc
			} );
			return ov;
		}

		internal static byte[] Read( VaultStore s, int user, string repository, string fileID )
		{
			string path = FullPath( s, user, repository, fileID );
			if( !File.Exists( path ) )
				throw Errors.NotFoundError( "file " + fileID + " of repository " + repository );
			return File.ReadAllBytes( path );
		}
	}
}
