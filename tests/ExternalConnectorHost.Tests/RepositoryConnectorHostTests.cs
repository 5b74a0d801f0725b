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
