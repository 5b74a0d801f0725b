using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CyviRel.DataTransport.BlobStorage;
using CyviRel.ReplicationTransport;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Xunit;

namespace ReplicationTransport.Tests
{
	// The replication transport as the server calls it (CallInterface), over the blob storage plug-in and azurite on
	// 127.0.0.1:10000 (the development storage account); each test has its own container.
	public class ReplicationTransportTests : IDisposable
	{
		const string Passkey = "replication passkey";
		const string VaultGuid = "{6F1C2A4B-0D3E-4F5A-8B7C-9D0E1F2A3B4C}";

		readonly string root = Path.Combine( Path.GetTempPath(), "transport-" + Guid.NewGuid().ToString( "N" ) );
		readonly CloudBlobContainer container = CloudStorageAccount.DevelopmentStorageAccount.CreateCloudBlobClient()
			.GetContainerReference( "test" + Guid.NewGuid().ToString( "N" ) );
		readonly CallInterface transport = new CallInterface();

		string Connection => "BlobStorage{UseDevelopmentStorage=true;Container=" + container.Name + "}";

		public void Dispose()
		{
			if( Directory.Exists( root ) )
				Directory.Delete( root, true );
			container.DeleteIfExistsAsync().Wait();
		}

		// Writes the files to export and returns their contents by relative path.
		static Dictionary<string, byte[]> Write( string directory, int randomBytes )
		{
			var random = new byte[ randomBytes ];
			new Random( 7 ).NextBytes( random );
			var files = new Dictionary<string, byte[]>
			{
				[ "a.txt" ] = Encoding.UTF8.GetBytes( "hello" ),
				[ "empty" ] = new byte[ 0 ],
				[ Path.Combine( "sub", "deeper", "random.bin" ) ] = random
			};
			foreach( var file in files )
			{
				Directory.CreateDirectory( Path.GetDirectoryName( Path.Combine( directory, file.Key ) ) );
				File.WriteAllBytes( Path.Combine( directory, file.Key ), file.Value );
			}
			return files;
		}

		Dictionary<string, byte[]> Export( string name )
		{
			var files = Write( Path.Combine( root, name ), 200000 );
			transport.ProcessDirectory( Path.Combine( root, name ), Passkey, Connection );
			return files;
		}

		string Import( string name, string vaultGuid = VaultGuid )
		{
			var directory = Directory.CreateDirectory( Path.Combine( root, name ) ).FullName;
			transport.ProcessPackages( directory, Passkey, Connection, vaultGuid, "Vault" );
			return directory;
		}

		string[] Packages() => transport.GetExternalDirectories( Connection, VaultGuid ).GetAllItems().Select( p => p.packageName ).ToArray();

		string[] Blobs( string package ) =>
			container.ListBlobsSegmentedAsync( package + "/", true, BlobListingDetails.None, null, null, null, null ).Result.Results
				.OfType<CloudBlockBlob>().Select( b => b.Name.Substring( package.Length + 1 ) ).OrderBy( n => n ).ToArray();

		[Fact]
		public void ExportPacksTheDirectoryIntoOneUploadedPackage()
		{
			Export( "export" );

			var package = Assert.Single( Packages() );
			Assert.Equal( new[] { "MFREPacket0.ebin", "Ready.ebin" }, Blobs( package ) );
			Assert.Equal( new[] { "MFREPacket0.ebin", "Ready.ebin" },
				Directory.GetFileSystemEntries( Path.Combine( root, "export" ) ).Select( Path.GetFileName ).OrderBy( n => n ) );
		}

		[Fact]
		public void ImportRestoresTheFilesAndFinalizeMarksThePackageImportedForThisVaultOnly()
		{
			var files = Export( "export" );

			var package = Assert.Single( Directory.GetDirectories( Import( "import" ) ) );
			foreach( var file in files )
				Assert.Equal( file.Value, File.ReadAllBytes( Path.Combine( package, file.Key ) ) );
			Assert.Empty( Directory.GetFiles( package, "*.ebin" ) );

			File.WriteAllText( Path.Combine( package, "Imported_" + VaultGuid ), "" );
			transport.ProcessPackagesFinalize( package, Connection );
			Assert.False( File.Exists( Path.Combine( package, "TransportSignal" ) ) );
			Assert.Contains( "Imported_" + VaultGuid, Blobs( Path.GetFileName( package ) ) );

			Assert.Empty( Directory.GetDirectories( Import( "again" ) ) );
			Assert.Single( Directory.GetDirectories( Import( "other", "{00000000-0000-0000-0000-000000000002}" ) ) );
		}

		[Fact]
		public void FinalizeWithoutAnImportRecordRemovesThePackage()
		{
			Export( "export" );
			var package = Assert.Single( Directory.GetDirectories( Import( "import" ) ) );

			transport.ProcessPackagesFinalize( package, Connection );

			Assert.Empty( Packages() );
		}

		[Fact]
		public void ImportSkipsAPackageWithoutReadyFile()
		{
			container.CreateIfNotExists();
			container.GetBlockBlobReference( "partial/MFREPacket0.ebin" ).UploadText( "not ready" );

			Assert.Empty( Directory.GetDirectories( Import( "import" ) ) );
		}

		[Fact]
		public void ImportRejectsAFileWhoseMd5DoesNotMatchAndDropsThePackageFiles()
		{
			Export( "export" );
			var package = Assert.Single( Packages() );
			var ready = container.GetBlockBlobReference( package + "/Ready.ebin" );
			var lines = ready.DownloadText().Split( '\n' );
			lines[ 2 ] = Convert.ToBase64String( new byte[ 16 ] );
			ready.UploadText( string.Join( "\n", lines ) );

			// Under Mono the "File MD5 mismatch" exception gives way to the one that disposing the half-read decryptor throws.
			Assert.ThrowsAny<Exception>( () => Import( "import" ) );

			Assert.Empty( Directory.GetFiles( Path.Combine( root, "import", package ), "*.ebin" ) );
		}

		[Fact]
		public void PackagesAreListedAndRemoved()
		{
			Export( "first" );
			Export( "second" );
			var packages = Packages();
			Assert.Equal( 2, packages.Length );

			transport.RemoveExternalDirectories( Connection, new[] { packages[ 0 ] } );

			Assert.Equal( new[] { packages[ 1 ] }, Packages() );
			Assert.Empty( Blobs( packages[ 0 ] ) );
		}

		[Fact]
		public void CancelStopsARunningExportAndDestroysItsPackage()
		{
			var directory = Path.Combine( root, "export" );
			Write( directory, 8000000 );
			Exception error = null;
			var export = new Thread( () =>
			{
				try { transport.ProcessDirectory( directory, Passkey, Connection ); }
				catch( Exception ex ) { error = ex; }
			} );
			export.Start();
			while( !File.Exists( Path.Combine( directory, "MFREPacket0.ebin" ) ) )
				Thread.Sleep( 1 );

			transport.Cancel();
			export.Join();

			Assert.IsAssignableFrom<OperationCanceledException>( error );
			Assert.Empty( Directory.GetFiles( directory, "*.ebin" ) );
			Assert.Empty( Packages() );
		}

		[Fact]
		public void ListingOptionsLeaveTheTransferTimeLimitInPlace()
		{
			var options = new BlobStoragePluginOptions();

			Assert.Null( options.BlobOptionsForListing.MaximumExecutionTime );
			Assert.Equal( TimeSpan.FromSeconds( 600 ), options.BlobOptions.MaximumExecutionTime );
		}
	}
}
