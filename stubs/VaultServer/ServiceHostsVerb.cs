// The server's part for 020's other hosts: external object types, intelligence services and object indexers, each over
// its sample application loaded by the application host, called as the server does.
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
using MFilesAPI;
using Server = VaultServer.ExternalConnectorHostVerb.Server;

namespace VaultServer
{
	public static class ServiceHostsVerb
	{
		// The CSV sample's service guid: the server prefixes the plug-in's connection string with it.
		const string CsvObjectTypeGuid = "{3E5D0C7A-9B14-4F2E-8A61-2C7D9E0B4F13}";

		// usage: VaultServer objecttype <file.csv> list|insert <v1,v2,..>|update <id> <column>=<value>|delete <id>
		public static int RunObjectType( string[] args )
		{
			using( var server = Server.Open() )
			{
				server.Load( "CsvObjectType" );
				var host = new ExternalObjectTypeHost( server.Applications );
				server.Hosts.Add( host );
				host.Start( server.Vault, new NativeConverter(), server.Applications, server.Services );
				var connection = host.OpenExternalConnection( Guid.Empty, CsvObjectTypeGuid + ";" + Path.GetFullPath( args[ 1 ] ) );
				connection.PrepareForDataRetrieval( "SELECT *" );
				var columns = connection.GetAvailableColumnsList();
				switch( args[ 2 ] )
				{
					case "list":
						var ordinals = columns.Select( c => c.Ordinal ).ToArray();
						connection.SetColumnsToRetrieve( ordinals );
						Console.WriteLine( string.Join( ",", columns.Select( c => c.Name ) ) );
						for( bool more = connection.MoveFirst(); more; more = connection.MoveNext() )
							Console.WriteLine( string.Join( ",", connection.GetCurrentItemValues( ordinals ) ) );
						connection.CompletedDataRetrieval();
						break;
					case "insert":
						var values = args[ 3 ].Split( ',' ).Select( ( v, i ) => new ColumnValue { Definition = columns[ i ], Value = v } ).ToList();
						Console.WriteLine( "inserted " + connection.InsertItem( "INSERT", columns, values, false ) );
						break;
					case "update":
						var column = columns.Single( c => c.Name == args[ 4 ].Split( '=' )[ 0 ] );
						var value = new ColumnValue { Definition = column, Value = args[ 4 ].Split( '=' )[ 1 ] };
						connection.UpdateItem( "UPDATE", args[ 3 ], new List<ColumnDefinition> { column }, new List<ColumnValue> { value }, new List<ColumnValue>(), false );
						Console.WriteLine( "updated " + args[ 3 ] );
						break;
					case "delete":
						connection.DeleteItem( "DELETE", new ColumnValue { Definition = columns[ 0 ], Value = args[ 3 ] }, false );
						Console.WriteLine( "deleted " + args[ 3 ] );
						break;
					default:
						Console.Error.WriteLine( "unknown action: " + args[ 2 ] );
						return 2;
				}
				connection.CloseExternalConnection();
				return 0;
			}
		}

		// usage: VaultServer intelligence suggest <file>... | terms
		public static int RunIntelligence( string[] args )
		{
			using( var server = Server.Open() )
			{
				server.Load( "KeywordIntelligence" );
				var host = new IntelligenceServiceHost( server.Applications );
				server.Hosts.Add( host );
				host.Start( server.Vault, server.Applications, server.Access, server.Services );
				if( args[ 1 ] == "terms" )
				{
					foreach( var term in host.GetSupportedTerms( new OperationContext { TransactionVault = server.Vault }, "keywords", "", new TermRelationFlags() ) )
						Console.WriteLine( "term " + term.Name );
					return 0;
				}
				var files = new StringCollection();
				files.AddRange( args.Skip( 2 ).Select( Path.GetFullPath ) );
				var request = new AutomaticMetadataRequest { ObjectType = 0, PropertyValues = new CyviRel.Common.Types.PropertyValueCollection() };
				var result = host.GetAutomaticMetadataForFiles( server.Vault, Server.User( 1 ), request, null, new PropertyValues(), files );
				foreach( var suggestion in result.PropertyValueSuggestions )
					Console.WriteLine( "suggestion " + suggestion.PropertyDef + " = " + suggestion.DisplayValue + " (" + suggestion.Quality + ")" );
				return 0;
			}
		}

		// usage: VaultServer indexer config|index|destroy
		public static int RunObjectIndexer( string[] args )
		{
			using( var server = Server.Open() )
			{
				server.Load( "TitleIndexer" );
				var host = new ObjectIndexerServiceHost( server.Applications );
				server.Hosts.Add( host );
				host.Start( server.DataAccess, server.Services );
				var indexers = host.GetObjectIndexerConfigurations();
				foreach( var settings in indexers )
					Console.WriteLine( "indexer " + settings.IndexerId + " batch " + settings.MaxObjectsInBatch );

				// The server hands the indexer the vault's documents (object type 0).
				var documents = new ObjVers();
				foreach( var id in server.Vault.ObjectSearchOperations.SearchForObjectsByConditions( new SearchConditions(), MFSearchFlags.MFSearchFlagNone, false )
					.Cast<ObjectVersion>().Where( o => o.ObjVer.Type == 0 ) )
					documents.Add( -1, id.ObjVer );
				string indexerId = indexers.Single().IndexerId;
				if( args[ 1 ] == "index" )
				{
					host.IndexObjects( indexerId, server.Vault, server.Vault.ObjectOperations.GetObjectVersionAndPropertiesOfMultipleObjects( documents, true, false ), false );
					Console.WriteLine( "indexed " + documents.Count );
				}
				else if( args[ 1 ] == "destroy" )
				{
					var ids = new ObjIDs();
					foreach( ObjVer objVer in documents )
						ids.Add( -1, objVer.ObjID );
					host.IndexDestroyedObjects( indexerId, server.Vault, ids, false );
					Console.WriteLine( "removed " + ids.Count );
				}
				return 0;
			}
		}
	}
}
