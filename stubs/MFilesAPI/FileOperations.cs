// Stand-in for the document server's COM API (MFilesAPI): file operations (block upload and download, adding, renaming and removing files of checked-out objects).
using System;
using System.IO;
using System.Linq;

namespace MFilesAPI
{
	public class VaultObjectFileOperations : VaultOperationsBase
	{
		internal VaultObjectFileOperations( Vault vault ) : base( vault ) { }

		internal static int BeginUpload( VaultStore store )
		{
			lock( store.Lock )
			{
				int id = store.NextId();
				store.Uploads[ id ] = new MemoryStream();
				return id;
			}
		}

		// The content of an open upload session; the caller holds the store's lock.
		internal static MemoryStream Upload( VaultStore store, int uploadID )
		{
			MemoryStream s;
			if( !store.Uploads.TryGetValue( uploadID, out s ) )
				throw Errors.NotFoundError( "upload session " + uploadID );
			return s;
		}

		internal static void WriteBlock( VaultStore store, int uploadID, long offset, byte[] data, long blockSize )
		{
			lock( store.Lock )
			{
				var s = Upload( store, uploadID );
				s.Position = offset;
				s.Write( data, 0, (int)Math.Min( blockSize, data.Length ) );
			}
		}

		internal static byte[] TakeUpload( VaultStore store, int uploadID, long size )
		{
			var s = Upload( store, uploadID );
			store.Uploads.Remove( uploadID );
			if( s.Length != size )
				throw Errors.Error( Errors.InvalidArgument, "The uploaded size " + s.Length + " does not match the given size " + size + "." );
			return s.ToArray();
		}

		internal static FileDownloadSession BeginDownload( VaultStore store, byte[] content )
		{
			lock( store.Lock )
			{
				int id = store.NextId();
				store.Downloads[ id ] = content;
				return new FileDownloadSession { DownloadID = id, FileSize = content.LongLength };
			}
		}

		internal static byte[] ReadBlock( VaultStore store, int downloadID, int blockSize, long offset )
		{
			lock( store.Lock )
			{
				byte[] content;
				if( !store.Downloads.TryGetValue( downloadID, out content ) )
					throw Errors.NotFoundError( "download session " + downloadID );
				// A read at the end (callers read once more to complete the download) returns nothing and closes the session.
				if( offset >= content.LongLength )
				{
					store.Downloads.Remove( downloadID );
					return new byte[ 0 ];
				}
				int n = (int)Math.Min( blockSize, content.LongLength - offset );
				var block = new byte[ n ];
				Array.Copy( content, offset, block, 0, n );
				return block;
			}
		}

		// The file as the caller may read it: a named version, or the one in the version the caller sees.
		FileData Find( VaultStore s, int fileID, int version )
		{
			ObjectRecord owner;
			if( !s.FileOwners.TryGetValue( fileID, out owner ) )
				throw Errors.NotFoundError( "file " + fileID );
			if( !s.Allows( owner.Acl, UserID, MFObjectAccess.MFObjectAccessRead ) )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
			var files = owner.Versions.Where( v => !v.CheckedOut || owner.CheckedOutTo == UserID ).SelectMany( v => v.Files ).Where( f => f.ID == fileID );
			var file = version < 0 ? files.OrderByDescending( f => f.Version ).FirstOrDefault() : files.FirstOrDefault( f => f.Version == version );
			if( file == null )
				throw Errors.NotFoundError( "file " + fileID + "-" + version );
			return file;
		}

		static byte[] Content( FileData file, MFFileFormat format )
		{
			if( format != MFFileFormat.MFFileFormatNative && !string.Equals( file.Extension, "pdf", StringComparison.OrdinalIgnoreCase ) )
				return Renderers.Pdf( ObjectFile.From( file ).GetNameForFileSystem(), string.Equals( file.Extension, "txt", StringComparison.OrdinalIgnoreCase ) ? System.Text.Encoding.UTF8.GetString( file.Content ) : null );
			return file.Content;
		}

		internal byte[] Read( FileVer fileVer )
		{
			var s = Store;
			lock( s.Lock )
				return Find( s, fileVer.ID, fileVer.Version ).Content;
		}

		public FileDownloadSession DownloadFileInBlocks_Begin( int fileID, int fileVersion )
		{
			var s = Store;
			lock( s.Lock )
				return BeginDownload( s, Find( s, fileID, fileVersion ).Content );
		}

		public FileDownloadSession DownloadFileInBlocks_BeginEx( int fileID, int fileVersion, MFFileFormat format )
		{
			var s = Store;
			lock( s.Lock )
				return BeginDownload( s, Content( Find( s, fileID, fileVersion ), format ) );
		}

		public FileDownloadSession DownloadFileInBlocks_BeginEx2( ObjID objID, FileVer fileVer ) { return DownloadFileInBlocks_BeginEx3( objID, fileVer, MFFileFormat.MFFileFormatNative ); }

		public FileDownloadSession DownloadFileInBlocks_BeginEx3( ObjID objID, FileVer fileVer, MFFileFormat format )
		{
			var s = Store;
			if( fileVer.ExternalRepositoryFileID != null )
				return BeginDownload( s, Repositories.Read( s, UserID, objID.ExternalRepositoryName, fileVer.ExternalRepositoryFileID ) );
			lock( s.Lock )
			{
				var file = Find( s, fileVer.ID, fileVer.Version );
				if( objID != null && s.FileOwners[ file.ID ] != s.Object( objID ) )
					throw Errors.NotFoundError( "file " + fileVer.ID + " of object " + objID );
				return BeginDownload( s, Content( file, format ) );
			}
		}

		public byte[] DownloadFileInBlocks_ReadBlock( int downloadID, int blockSize, long offset ) { return ReadBlock( Store, downloadID, blockSize, offset ); }

		public long GetFileSize( FileVer fileVer )
		{
			var s = Store;
			lock( s.Lock )
				return Find( s, fileVer.ID, fileVer.Version ).Content.LongLength;
		}

		public ObjID GetObjIDOfFile( int fileID )
		{
			var s = Store;
			lock( s.Lock )
			{
				ObjectRecord owner;
				if( !s.FileOwners.TryGetValue( fileID, out owner ) )
					throw Errors.NotFoundError( "file " + fileID );
				return new ObjID { Type = owner.Type, ID = owner.ID };
			}
		}

		public FileVer GetLatestFileVersion( int fileID, bool allowCheckedOut )
		{
			var s = Store;
			lock( s.Lock )
				return new FileVer { ID = fileID, Version = Find( s, fileID, -1 ).Version };
		}

		public ObjectFiles GetFiles( ObjVer objVer ) { return vault.ObjectOperations.GetObjectInfo( objVer, objVer.Version < 0 ).Files; }

		public string GetPathInDefaultViewEx2( ObjVer objVer, FileVer fileVer, MFLatestSpecificBehavior behavior, bool updateFromServer )
		{
			var ov = vault.ObjectOperations.GetObjectInfo( objVer, objVer.Version < 0 );
			var file = ov.Files.FirstOrDefault( f => f.ID == fileVer.ID ) ?? throw Errors.NotFoundError( "file " + fileVer.ID );
			return Path.Combine( "M:", Store.Name, "ID " + ov.ObjVer.ID, file.GetNameForFileSystem() );
		}

		public int UploadFileBlockBegin() { return BeginUpload( Store ); }

		public void UploadFileBlock( int uploadID, long blockSize, long offset, byte[] data ) { WriteBlock( Store, uploadID, offset, data, blockSize ); }

		public int UploadTemporaryFileBlockBegin_32bit( string extension ) { return BeginUpload( Store ); }

		public void UploadTemporaryFileBlock( int uploadID, long blockSize, long offset, byte[] data ) { WriteBlock( Store, uploadID, offset, data, blockSize ); }

		// Checks the size of a temporary upload; its content is kept for a later UploadFileCommitEx.
		public void UploadTemporaryFileCommit( int uploadID, long size )
		{
			var s = Store;
			lock( s.Lock )
			{
				var m = Upload( s, uploadID );
				if( m.Length != size )
					throw Errors.Error( Errors.InvalidArgument, "The uploaded size " + m.Length + " does not match the given size " + size + "." );
			}
		}

		public void CloseUploadSession( int uploadID )
		{
			var s = Store;
			lock( s.Lock )
				s.Uploads.Remove( uploadID );
		}

		// Writes the upload into the file of the checked-out object.
		public void UploadFileCommitEx( int uploadID, ObjID objID, FileVer fileVer, long size )
		{
			var s = Store;
			lock( s.Lock )
			{
				var record = s.Object( objID );
				var v = ObjectStore.Writable( vault, record, null );
				int i = v.Files.FindIndex( f => f.ID == fileVer.ID );
				if( i < 0 )
					throw Errors.NotFoundError( "file " + fileVer.ID + " of the checked-out version" );
				v.Files[ i ] = v.Files[ i ].NewVersion( TakeUpload( s, uploadID, size ) );
				v.Modified = DateTime.UtcNow;
			}
		}

		public void UploadFileCommit( int uploadID, int fileID, int fileVersion, long size )
		{
			UploadFileCommitEx( uploadID, GetObjIDOfFile( fileID ), new FileVer { ID = fileID, Version = fileVersion }, size );
		}

		public void UploadFileEx( ObjID objID, FileVer fileVer, string path )
		{
			byte[] content = File.ReadAllBytes( path );
			int id = UploadFileBlockBegin();
			UploadFileBlock( id, content.Length, 0, content );
			UploadFileCommitEx( id, objID, fileVer, content.Length );
		}

		// Content given as a data: URI ("data:<type>;base64,<data>").
		public void UploadFromDataURIEx( ObjVer objVer, FileVer fileVer, string dataURI )
		{
			int comma = dataURI.IndexOf( ',' );
			if( !dataURI.StartsWith( "data:", StringComparison.Ordinal ) || comma < 0 )
				throw Errors.Error( Errors.InvalidArgument, "Not a data URI." );
			string header = dataURI.Substring( 0, comma );
			string data = dataURI.Substring( comma + 1 );
			byte[] content = header.EndsWith( ";base64", StringComparison.Ordinal ) ? Convert.FromBase64String( data ) : System.Text.Encoding.UTF8.GetBytes( Uri.UnescapeDataString( data ) );
			int id = UploadFileBlockBegin();
			UploadFileBlock( id, content.Length, 0, content );
			UploadFileCommitEx( id, objVer.ObjID, fileVer, content.Length );
		}

		public FileVer AddEmptyFile( ObjVer objVer, string title, string extension ) { return AddFile( objVer, title, extension, null ); }

		public FileVer AddFile( ObjVer objVer, string title, string extension, string sourcePath )
		{
			FileData added = null;
			ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				if( !Store.ObjTypes[ r.Type ].CanHaveFiles )
					throw Errors.Error( Errors.InvalidArgument, "Objects of this type cannot have files." );
				if( v.SingleFile && v.Files.Count >= 1 )
					throw Errors.Error( Errors.InvalidArgument, "A single-file object cannot have more files." );
				added = ObjectStore.NewFile( Store, r, title, extension, string.IsNullOrEmpty( sourcePath ) ? new byte[ 0 ] : File.ReadAllBytes( sourcePath ) );
				v.Files.Add( added );
			}, false );
			return new FileVer { ID = added.ID, Version = added.Version };
		}

		public ObjectVersion RemoveFile( ObjVer objVer, FileVer fileVer )
		{
			return ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				if( v.Files.RemoveAll( f => f.ID == fileVer.ID ) == 0 )
					throw Errors.NotFoundError( "file " + fileVer.ID );
				if( v.SingleFile && v.Files.Count == 0 )
					v.SingleFile = false;
			}, false );
		}

		public ObjectVersion RenameFile( ObjVer objVer, FileVer fileVer, string title, string extension, bool allowModifyingCheckedInObject )
		{
			return ObjectStore.Modify( vault, objVer, ( r, v ) =>
			{
				int i = v.Files.FindIndex( f => f.ID == fileVer.ID );
				if( i < 0 )
					throw Errors.NotFoundError( "file " + fileVer.ID );
				var renamed = v.Files[ i ].NewVersion( v.Files[ i ].Content );
				renamed.Title = title ?? "";
				renamed.Extension = ( extension ?? "" ).TrimStart( '.' );
				v.Files[ i ] = renamed;
				if( v.SingleFile )
					v.Properties.Set( new PropertyValue { PropertyDef = 0, TypedValue = new TypedValue( MFDataType.MFDatatypeText, renamed.Title ) } );
			}, allowModifyingCheckedInObject );
		}
	}
}
