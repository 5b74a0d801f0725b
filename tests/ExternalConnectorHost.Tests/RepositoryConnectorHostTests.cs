using System;
using System.IO;
using System.Linq;
using CyviRel.Common.Types;
using VaultServer;
using Xunit;

namespace ExternalConnectorHost.Tests
{
	public class RepositoryConnectorHostTests : IDisposable
	{
		readonly string root = Path.Combine( Path.GetTempPath(), "connector-" + Guid.NewGuid().ToString( "N" ) );

		public RepositoryConnectorHostTests()
		{
			Directory.CreateDirectory( Path.Combine( this.root, "reports" ) );
			File.WriteAllText( Path.Combine( this.root, "reports", "annual.txt" ), "Title: Annual report" );
			File.WriteAllText( Path.Combine( this.root, "readme.txt" ), "hello" );
		}

		public void Dispose() => Directory.Delete( this.root, true );

		[Fact]
		public void ServerListsAndDownloadsThroughTheConnectorInItsOwnAppDomain()
		{
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
			{
				var ctx = server.Connectors.CreateCallContext( ExternalConnectorHostVerb.Server.User( 1 ) );

				var top = server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "" ), 0 );
				Assert.Equal( new[] { "reports" }, top.ExternalViewFolders.Select( f => f.DisplayName ) );
				Assert.Equal( new[] { "readme" }, top.Objects.Select( o => o.Title ) );

				var report = server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "reports" ), 0 ).Objects.Single();
				using( var session = server.Connectors.DownloadFile( ctx, new ObjFileVer( report.ObjID, report.Files.Single().FileVersion ) ) )
				{
					var bytes = session.Read( 4096, out int read );
					Assert.Equal( "Title: Annual report", System.Text.Encoding.UTF8.GetString( bytes, 0, read ) );
				}
			}
		}

		[Fact]
		public void UploadedContentIsDownloadedAfterwardsAndTheConnectionIconComesAsPng()
		{
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
			{
				var ctx = server.Connectors.CreateCallContext( ExternalConnectorHostVerb.Server.User( 1 ) );
				Func<SearchResultsItem> readme = () => server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "" ), 0 ).Objects.Single();
				var content = System.Text.Encoding.UTF8.GetBytes( "hello again" );
				var file = readme().Files.Single();
				file.Size = content.Length;
				using( var session = server.Connectors.UploadFile( ctx, readme().ObjVer, file ) )
				{
					session.Write( content );
					session.Close();
					session.GetUpdatedObjVer();
				}
				using( var session = server.Connectors.DownloadFile( ctx, new ObjFileVer( readme().ObjID, readme().Files.Single().FileVersion ) ) )
					Assert.Equal( "hello again", System.Text.Encoding.UTF8.GetString( session.Read( 4096, out int read ), 0, read ) );

				var icon = server.Connectors.GetIcons( ctx, new[] { new ExternalRepositoryID( "docs", "folder" ) }, true, 32 ).Single();
				Assert.Equal( new byte[] { 0x89, (byte) 'P', (byte) 'N', (byte) 'G' }, icon.Icon.Take( 4 ) );
			}
		}

		[Fact]
		public void DeletedObjectLeavesItsFolderUntilUndeletedAndLocksAreKept()
		{
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
			{
				var ctx = server.Connectors.CreateCallContext( ExternalConnectorHostVerb.Server.User( 1 ) );
				var report = new ObjVerCollection { new ObjVer( ObjID.Unmanaged( 0, "docs", "file!reports/annual.txt" ), ObjVerVersion.Latest() ) };
				Func<int> reports = () => server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "reports" ), 0 ).Objects.Count;

				server.Connectors.DeleteObjects( ctx, report, false, false, out var deleted, out var error );
				Assert.Null( error );
				Assert.Equal( 0, reports() );
				server.Connectors.UndeleteObjects( ctx, report, false, out var undeleted, out error );
				Assert.Null( error );
				Assert.Equal( 1, reports() );

				server.Connectors.LockObjects( ctx, report, false, out var locked, out error );
				Assert.Null( error );
				server.Connectors.VerifyObjectLock( ctx, report );
				server.Connectors.ReleaseLockForObjects( ctx, report, false, out var released, out error );
				Assert.Null( error );
				Assert.ThrowsAny<Exception>( () => server.Connectors.VerifyObjectLock( ctx, report ) );
			}
		}

		// The server's indexing rounds on the combined index, from the position it stored, until the indexer has no more.
		static string[] Crawl( ExternalConnectorHostVerb.Server server, ref IndexingRequest request )
		{
			var indexed = new System.Collections.Generic.List<string>();
			for( int round = 0; round < 20 && server.Connectors.HasMoreObjectsForIx( request, null, 100 ).MoreObjects > 0; round++ )
			{
				var batch = server.Connectors.GetNextObjectsForIx( request, 100, null );
				indexed.AddRange( batch.Results.Select( r => r.Object.PrimaryId.RepositoryItemId ) );
				request = new IndexingRequest( request, batch.LastSeenVersion );
			}
			return indexed.Distinct().OrderBy( i => i ).ToArray();
		}

		static IndexingRequest Baseline( IndexedDataType type, IndexingRequestFlags flags = null ) => new IndexingRequest
		{
			IndexName = new IndexName { RepositoryConnectionId = "docs" }.WithConfiguration( type ),
			LastVersion = new LogicalTimestamp( new CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString() ),
			ControlFlags = flags ?? new IndexingRequestFlags { AcceptModifications = true, AcceptDestructions = true },
		};

		[Fact]
		public void FullCrawlIndexesEveryFileAndTheNextRunOnlyTheChangesSinceItsStoredPosition()
		{
			var request = Baseline( IndexedDataType.Combined );
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
				Assert.Equal( new[] { "file!readme.txt", "file!reports/annual.txt" }, Crawl( server, ref request ) );

			// The server starts again and goes on from where the index stood: the delta crawler finds the new file only.
			File.WriteAllText( Path.Combine( this.root, "reports", "summary.txt" ), "Title: Summary" );
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
				Assert.Equal( new[] { "file!reports/summary.txt" }, Crawl( server, ref request ) );
		}

		[Fact]
		public void RenamedFileIsHandedToTheServerForQuickIndexing()
		{
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
			{
				var ctx = server.Connectors.CreateCallContext( ExternalConnectorHostVerb.Server.User( 1 ) );
				var report = server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "reports" ), 0 ).Objects.Single();
				server.Connectors.RenameObject( ctx, report.ObjVer, "yearly" );
				for( int wait = 0; wait < 100 && !server.DataAccess.QuickIndexingModified.Any(); wait++ )
					System.Threading.Thread.Sleep( 100 );

				// The new name is indexed, the old one removed.
				var quick = new CyviRel.Extensibility.ExternalRepositories.ExternalQuickIndexingObjectCollection();
				var gone = new CyviRel.Extensibility.ExternalRepositories.ExternalQuickIndexingObjectCollection();
				lock( server.DataAccess.Notifications )
				{
					quick.Add( server.DataAccess.QuickIndexingModified.First() );
					gone.Add( server.DataAccess.QuickIndexingDestroyed.First() );
				}
				var results = server.Connectors.GetQuickIndexingDataForIx( Baseline( IndexedDataType.Combined, new IndexingRequestFlags { AcceptModifications = true } ), quick );
				Assert.Equal( "file!reports/yearly.txt", results.Results.Single().Object.PrimaryId.RepositoryItemId );
				results = server.Connectors.GetQuickIndexingDataForIx( Baseline( IndexedDataType.Combined, new IndexingRequestFlags { AcceptDestructions = true } ), gone );
				Assert.Equal( "file!reports/annual.txt", results.Results.Single().Object.PrimaryId.RepositoryItemId );
			}
		}

		[Fact]
		public void FolderThatIsGoneIsReportedAsError()
		{
			using( var server = ExternalConnectorHostVerb.Server.Start( "docs", this.root ) )
			{
				var ctx = server.Connectors.CreateCallContext( ExternalConnectorHostVerb.Server.User( 1 ) );
				Assert.ThrowsAny<Exception>( () => server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", "missing" ), 0 ) );
			}
		}
	}
}
