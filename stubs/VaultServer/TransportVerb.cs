// Stand-in for the document server's replication job: calls the replication transport (007) as the server does.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CyviRel.ReplicationTransport;

namespace VaultServer
{
	static class TransportVerb
	{
		const string Usage = "usage: VaultServer transport export <directory> <passkey> <connection>\n" +
			"       VaultServer transport import <directory> <passkey> <connection> <vault guid> <vault name>\n" +
			"       VaultServer transport list <connection> <vault guid>\n" +
			"       VaultServer transport remove <connection> <package>...\n" +
			"  <connection> is Name{options}, e.g. BlobStorage{UseDevelopmentStorage=true;Container=replication};\n  a line \"cancel\" on standard input cancels the running call.";

		public static int Run( string[] args )
		{
			var transport = new CallInterface();
			// As the server cancels a running replication call from another thread: a line "cancel" on standard input.
			new Thread( () => { while( Console.ReadLine() is string line ) if( line == "cancel" ) transport.Cancel(); } ) { IsBackground = true }.Start();
			switch( args.Length > 1 ? args[ 1 ] : "" )
			{
				case "export" when args.Length == 5:
					transport.ProcessDirectory( args[ 2 ], args[ 3 ], args[ 4 ] );
					Console.WriteLine( "exported " + args[ 2 ] );
					return 0;

				case "import" when args.Length == 7:
					transport.ProcessPackages( args[ 2 ], args[ 3 ], args[ 4 ], args[ 5 ], args[ 6 ] );

					// The packages just unpacked carry the transport's signal file: the server imports them,
					// records that this vault has done so, and lets the transport finalize them.
					foreach( var package in Directory.GetDirectories( args[ 2 ] ) )
					{
						if( !File.Exists( Path.Combine( package, "TransportSignal" ) ) )
							continue;
						File.WriteAllText( Path.Combine( package, "Imported_" + args[ 5 ] ), "" );
						transport.ProcessPackagesFinalize( package, args[ 4 ] );
						Console.WriteLine( "imported " + Path.GetFileName( package ) + " into " + package );
					}
					return 0;

				case "list" when args.Length == 4:
					foreach( var package in transport.GetExternalDirectories( args[ 2 ], args[ 3 ] ).GetAllItems() )
						Console.WriteLine( package.packageName );
					return 0;

				case "remove" when args.Length > 3:
					transport.RemoveExternalDirectories( args[ 2 ], args.Skip( 3 ).ToArray() );
					Console.WriteLine( "removed " + ( args.Length - 3 ) + " package(s)" );
					return 0;

				default:
					Console.Error.WriteLine( Usage );
					return 2;
			}
		}
	}
}
