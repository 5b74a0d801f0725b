// Stand-in for the document server: starts the components that the server loads over the MFilesAPI stand-in and
// calls them as the server would, one verb per component.
using System;

namespace VaultServer
{
	static class Program
	{
		static int Main( string[] args )
		{
			if( args.Length == 0 )
			{
				Console.Error.WriteLine( "usage: VaultServer <verb> [arguments]" );
				return 2;
			}
			switch( args[ 0 ] )
			{
				case "transport": return TransportVerb.Run( args );
				case "settings": return SettingsVerb.Run( args );
				case "filemetadata": return FileMetadataVerb.Run( args );
				case "connector": return ExternalConnectorHostVerb.Run( args );
				case "groundlink": return GroundLinkVerb.Run( args );
				case "objecttype": return ServiceHostsVerb.RunObjectType( args );
				case "intelligence": return ServiceHostsVerb.RunIntelligence( args );
				case "indexer": return ServiceHostsVerb.RunObjectIndexer( args );
				default:
					Console.Error.WriteLine( "unknown verb: " + args[ 0 ] );
					return 2;
			}
		}
	}
}
