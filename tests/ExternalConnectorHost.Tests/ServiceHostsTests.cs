using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationServiceHosts;
using CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting;
using CyviRel.ExternalConnectorHost.IntelligenceServiceHosting;
using CyviRel.Extensibility.IntelligenceServices;
using CyviRel.Extensibility.Terminologies;
using CyviRel.Server.Extensions;
using VaultServer;
using Xunit;
using Server = VaultServer.ExternalConnectorHostVerb.Server;

namespace ExternalConnectorHost.Tests
{
	public class ServiceHostsTests
	{
		[Fact]
		public void ExternalObjectTypeReadsAndAltersTheRowsOfItsTable()
		{
			string csv = Path.GetTempFileName();
			File.WriteAllText( csv, "id,name\n1,Alice\n2,Bob\n" );
			try
			{
				using( var server = Server.Open() )
				{
					server.Load( "CsvObjectType" );
					var host = new ExternalObjectTypeHost( server.Applications );
					server.Hosts.Add( host );
					host.Start( server.Vault, new NativeConverter(), server.Applications, server.Services );
					var connection = host.OpenExternalConnection( Guid.Empty, "{3E5D0C7A-9B14-4F2E-8A61-2C7D9E0B4F13};" + csv );

					connection.PrepareForDataRetrieval( "SELECT *" );
					var columns = connection.GetAvailableColumnsList();
					connection.SetColumnsToRetrieve( new[] { 0, 1 } );
					var rows = new List<string>();
					for( bool more = connection.MoveFirst(); more; more = connection.MoveNext() )
						rows.Add( string.Join( ",", connection.GetCurrentItemValues( new[] { 0, 1 } ) ) );
					Assert.Equal( new[] { "1,Alice", "2,Bob" }, rows );

					string id = connection.InsertItem( "INSERT", columns, new List<ColumnValue> { new ColumnValue { Definition = columns[ 1 ], Value = "Carol" } }, false );
					connection.UpdateItem( "UPDATE", "2", new List<ColumnDefinition> { columns[ 1 ] },
						new List<ColumnValue> { new ColumnValue { Definition = columns[ 1 ], Value = "Robert" } }, new List<ColumnValue>(), false );
					connection.DeleteItem( "DELETE", new ColumnValue { Definition = columns[ 0 ], Value = "1" }, false );

					Assert.Equal( "3", id );
					Assert.Equal( new[] { "id,name", "2,Robert", "3,Carol" }, File.ReadAllLines( csv ) );
				}
			}
			finally
			{
				File.Delete( csv );
			}
		}

		[Fact]
		public void IntelligenceServiceSuggestsMetadataFromFilesAndListsItsTerms()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText( file, "Title: Annual report\nOther: ignored\n" );
			try
			{
				using( var server = Server.Open() )
				{
					server.Load( "KeywordIntelligence" );
					var host = new IntelligenceServiceHost( server.Applications );
					server.Hosts.Add( host );
					host.Start( server.Vault, server.Applications, server.Access, server.Services );

					var files = new StringCollection { file };
					var request = new AutomaticMetadataRequest { ObjectType = 0, PropertyValues = new CyviRel.Common.Types.PropertyValueCollection() };
					var suggestion = host.GetAutomaticMetadataForFiles( server.Vault, Server.User( 1 ), request, null, new MFilesAPI.PropertyValues(), files )
						.PropertyValueSuggestions.Single();
					Assert.Equal( 0, suggestion.PropertyDef );
					Assert.Equal( "Annual report", suggestion.DisplayValue );

					var terms = host.GetSupportedTerms( new OperationContext { TransactionVault = server.Vault }, "keywords", "", new TermRelationFlags() );
					Assert.Equal( new[] { "Title" }, terms.Select( t => t.Name ) );
				}
			}
			finally
			{
				File.Delete( file );
			}
		}

		[Fact]
		public void ObjectIndexerIndexesAndForgetsTheVaultsDocuments()
		{
			string index = Path.Combine( Path.GetTempPath(), "title-index.txt" );
			File.Delete( index );
			using( var server = Server.Open() )
			{
				server.Load( "TitleIndexer" );
				var host = new ObjectIndexerServiceHost( server.Applications );
				server.Hosts.Add( host );
				host.Start( server.DataAccess, server.Services );
				string indexerId = host.GetObjectIndexerConfigurations().Single().IndexerId;

				var objVers = new MFilesAPI.ObjVers();
				objVers.Add( -1, server.Vault.ObjectOperations.GetLatestObjVer( new MFilesAPI.ObjID { Type = 0, ID = 1 }, false ) );
				host.IndexObjects( indexerId, server.Vault, server.Vault.ObjectOperations.GetObjectVersionAndPropertiesOfMultipleObjects( objVers, true, false ), false );
				Assert.Single( File.ReadAllLines( index ) );

				var ids = new MFilesAPI.ObjIDs();
				ids.Add( -1, new MFilesAPI.ObjID { Type = 0, ID = 1 } );
				host.IndexDestroyedObjects( indexerId, server.Vault, ids, false );
				Assert.Empty( File.ReadAllLines( index ) );
			}
		}
	}
}
