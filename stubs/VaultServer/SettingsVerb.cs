// Stand-in for the document server's use of the vault settings manager (017): creates CoVaultSettingsManager, passes on
// the server's licence per product feature, and calls it over a vault session of the MFilesAPI stand-in as the server does.
using System;
using System.IO;
using CyviRel.VaultSettingsManager;
using MFilesAPI;
using Newtonsoft.Json;

namespace VaultServer
{
	static class SettingsVerb
	{
		const string Method = "MFiles.VaultSettings.BuiltInVaultExtensionMethod";
		const string Usage = "usage: VaultServer settings <account> <password> <step>...\n" +
			"  steps, run in order on the first vault of the account:\n" +
			"    save <settings.json>      the admin tool saves settings (SaveConfiguration)\n" +
			"    get                       the settings JSON (GetSettingsJson; passwords stripped)\n" +
			"    configuration             the same through the extension method (GetConfiguration; stores missing element GUIDs)\n" +
			"    validate [<settings.json>] validation findings of the given or the stored settings\n" +
			"    schema                    the configuration domain with its schema (GetDomain)\n" +
			"    client                    the stored client settings (GetClientSettings)\n" +
			"    stored                    the stored settings documents";

		public static int Run( string[] args )
		{
			if( args.Length < 4 )
			{
				Console.Error.WriteLine( Usage );
				return 2;
			}
			var application = new MFilesServerApplication();
			application.Connect( MFAuthType.MFAuthTypeSpecificMFilesUser, args[ 1 ], args[ 2 ] );
			Vault vault = application.GetVaults()[ 1 ].LogIn();
			long userId = vault.CurrentLoggedInUserID;

			// The server tells the add-in which product features its licence covers.
			var manager = new CoVaultSettingsManager();
			bool licensed = !vault.GetServerLicenseStatus().Expired;
			foreach( ProductFeature feature in Enum.GetValues( typeof( ProductFeature ) ) )
				manager.SetLicenseForProductFeature( (long)feature, licensed );

			for( int i = 3; i < args.Length; i++ )
			{
				switch( args[ i ] )
				{
					case "save" when i + 1 < args.Length:
						Console.WriteLine( Call( manager, vault, userId, "SaveConfiguration", File.ReadAllText( args[ ++i ] ) ) );
						break;
					case "get":
						Console.WriteLine( manager.GetSettingsJson( vault, userId ) );
						break;
					case "configuration":
						Console.WriteLine( Call( manager, vault, userId, "GetConfiguration" ) );
						break;
					case "validate":
						Console.WriteLine( i + 1 < args.Length && File.Exists( args[ i + 1 ] )
							? Call( manager, vault, userId, "Validate", File.ReadAllText( args[ ++i ] ) )
							: Call( manager, vault, userId, "Validate" ) );
						break;
					case "schema":
						Console.WriteLine( Call( manager, vault, userId, "GetDomain" ) );
						break;
					case "client":
						Console.WriteLine( manager.GetClientSettings( vault, userId ) );
						break;
					case "stored":
						var values = vault.NamedValueStorageOperations.GetNamedValues( (MFNamedValueType)8, "M-Files.Settings" );
						foreach( string name in values.Names )
							Console.WriteLine( name + ": " + values[ name ] );
						break;
					default:
						Console.Error.WriteLine( Usage );
						return 2;
				}
			}
			return 0;
		}

		static string Call( CoVaultSettingsManager manager, Vault vault, long userId, params string[] command )
		{
			var request = new string[ command.Length + 1 ];
			request[ 0 ] = "VaultSettings";
			command.CopyTo( request, 1 );
			return manager.ExecuteExtensionMethod( vault, userId, Method, JsonConvert.SerializeObject( request ) );
		}
	}
}
