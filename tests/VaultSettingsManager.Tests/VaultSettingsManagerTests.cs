using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common;
using CyviRel.VaultSettingsManager;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace VaultSettingsManager.Tests
{
	/// <summary>The jobs of the vault settings manager, called as the server calls CoVaultSettingsManager.</summary>
	public class VaultSettingsManagerTests : IDisposable
	{
		const string Method = "MFiles.VaultSettings.BuiltInVaultExtensionMethod";
		// A login account of the stand-in server's seed (stubs/MFilesAPI/seed.json).
		const string Account = "admin", Password = "admin";

		static int UserId;

		// The namespaces the settings manager writes; the vault is shared by all tests of the process, so each test
		// starts from them empty and puts back what was there.
		static readonly (MFNamedValueType, string)[] Namespaces = { ( (MFNamedValueType)8, "M-Files.Settings" ), ( MFNamedValueType.MFUserData, "M-Files.Settings.Client" ),
			( MFNamedValueType.MFAdminConfiguration, "M-Files.Core.Client.Settings" ), ( MFNamedValueType.MFAdminConfiguration, "M-Files.Core.Client.Settings.Backup" ) };

		Vault session;
		readonly List<NamedValues> saved = new List<NamedValues>();

		/// <summary>A session on the seeded vault, with the settings namespaces emptied and the given documents stored.</summary>
		Vault NewVault( string configuration = null, string client = null )
		{
			var application = new MFilesServerApplication();
			application.Connect( MFAuthType.MFAuthTypeSpecificMFilesUser, Account, Password );
			session = application.GetVaults()[ 1 ].LogIn();
			UserId = session.CurrentLoggedInUserID;
			foreach( var ns in Namespaces )
				saved.Add( Clear( session, ns ) );
			var values = new NamedValues();
			if( configuration != null )
				values[ "configuration" ] = configuration;
			if( client != null )
				values[ "client" ] = client;
			session.NamedValueStorageOperations.SetNamedValues( (MFNamedValueType)8, "M-Files.Settings", values );
			return session;
		}

		static NamedValues Clear( Vault vault, (MFNamedValueType, string) ns )
		{
			var values = vault.NamedValueStorageOperations.GetNamedValues( ns.Item1, ns.Item2 );
			var names = new Strings();
			foreach( string name in values.Names )
				names.Add( -1, name );
			vault.NamedValueStorageOperations.RemoveNamedValues( ns.Item1, ns.Item2, names );
			return values;
		}

		public void Dispose()
		{
			for( int i = 0; i < saved.Count; i++ )
			{
				Clear( session, Namespaces[ i ] );
				session.NamedValueStorageOperations.SetNamedValues( Namespaces[ i ].Item1, Namespaces[ i ].Item2, saved[ i ] );
			}
		}

		static JObject Stored( Vault vault, string key )
		{
			var values = vault.NamedValueStorageOperations.GetNamedValues( (MFNamedValueType)8, "M-Files.Settings" );
			return JObject.Parse( (string)values[ key ] );
		}

		static string Call( CoVaultSettingsManager manager, Vault vault, params string[] request )
		{
			return manager.ExecuteExtensionMethod( vault, UserId, Method, JsonConvert.SerializeObject( request ) );
		}

		[Fact]
		public void GetSettingsMapsStoredDocumentsAndStripsPasswords()
		{
			var vault = NewVault( @"{""MFServer"":{""Thumbnail"":{""EnableFeature"":true,""ThumbnailSize"":256},""BlobStorage"":{""SasTokenForFileDataImport"":""secret""}}}" );

			var settings = JObject.Parse( new CoVaultSettingsManager().GetSettingsJson( vault, UserId ) );

			Assert.True( (bool)settings.SelectToken( "thumbnails.enableFeature" ) );
			Assert.Equal( 256, (int)settings.SelectToken( "thumbnails.thumbnailSize" ) );
			Assert.Null( settings.SelectToken( "blobStorage.sasTokenForFileDataImport" ) );
		}

		[Fact]
		public void GetConfigurationStoresMissingArrayElementGuids()
		{
			var vault = NewVault( @"{""MFServer"":{""Thumbnail"":{""FileFormats"":[{""Ext"":""pdf""}]}}}" );

			var settings = JObject.Parse( Call( new CoVaultSettingsManager(), vault, "VaultSettings", "GetConfiguration" ) );

			var guid = (string)settings.SelectToken( "thumbnails.fileFormats[0].arrayElementGuid" );
			Assert.False( string.IsNullOrEmpty( guid ) );
			Assert.Equal( guid, (string)Stored( vault, "configuration" ).SelectToken( "MFServer.Thumbnail.FileFormats[0].ArrayElementGuid" ) );
		}

		[Fact]
		public void SaveSettingsWritesTheDocumentsAndDropsProtectedEdits()
		{
			var vault = NewVault( @"{""MFServer"":{""BlobStorage"":{""SasTokenForFileDataImport"":""secret""}}}" );
			var settings = @"{""thumbnails"":{""thumbnailSize"":128},""blobStorage"":{""sasTokenForFileDataImport"":""changed""},""documentComparison"":{""compareServerUri"":""https://compare""}}";

			Call( new CoVaultSettingsManager(), vault, "VaultSettings", "SaveConfiguration", settings );

			var server = Stored( vault, "configuration" );
			Assert.Equal( 128, (int)server.SelectToken( "MFServer.Thumbnail.ThumbnailSize" ) );
			Assert.Equal( "secret", (string)server.SelectToken( "MFServer.BlobStorage.SasTokenForFileDataImport" ) );
			Assert.Equal( "https://compare", (string)Stored( vault, "client" ).SelectToken( "MFClient.DocumentComparison.CompareServerUri" ) );
		}

		[Fact]
		public void SaveWithClientSettingsEnabledBacksUpAndDeploysTheRegistryDocument()
		{
			var vault = NewVault();
			var deployed = new NamedValues();
			deployed[ "Old" ] = @"{""MFShell"":{""Old"":1}}";
			vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFAdminConfiguration, "M-Files.Core.Client.Settings", deployed );

			Call( new CoVaultSettingsManager(), vault, "VaultSettings", "SaveConfiguration", @"{""client"":{""enabled"":true,""searchBar"":{""advancedSearchHierarchyDepth"":3}}}" );

			var ops = vault.NamedValueStorageOperations;
			var backup = ops.GetNamedValues( MFNamedValueType.MFAdminConfiguration, "M-Files.Core.Client.Settings.Backup" );
			var deploy = ops.GetNamedValues( MFNamedValueType.MFAdminConfiguration, "M-Files.Core.Client.Settings" );
			var flags = ops.GetNamedValues( MFNamedValueType.MFUserData, "M-Files.Settings.Client" );
			Assert.True( backup.Contains( "Old" ) );
			Assert.False( deploy.Contains( "Old" ) );
			Assert.Equal( 3, (int)JObject.Parse( (string)deploy[ "$configuration" ] ).SelectToken( "MFShell.SearchBar.AdvancedSearchHierarchyDepth" ) );
			Assert.True( deploy.Contains( "$clear-all" ) );
			Assert.Equal( "true", flags[ "Enabled" ] );
		}

		[Fact]
		public void ValidateReportsVaultReferencesThatDoNotResolve()
		{
			var vault = NewVault();
			var settings = @"{""search"":{""indexes"":[]},""translatableTitles"":{""translatedTitleProperties"":[{""languageCode"":""fi"",""propertyDef"":""NoSuchAlias""}]}}";

			var findings = JArray.Parse( Call( new CoVaultSettingsManager(), vault, "VaultSettings", "Validate", settings ) );

			Assert.Contains( findings, f => (string)f[ "type" ] == "Error" && ( (string)f[ "message" ] ).Contains( "NoSuchAlias" ) );
		}

		[Fact]
		public void ValidateReportsConditionallyRequiredMembersAndWrongDataTypes()
		{
			var vault = NewVault();
			// A property value facet needs its property definition; a translated title property must be a text property
			// (21 is the built-in "Last modified" timestamp).
			var settings = @"{""search"":{""indexes"":[],""facetSources"":[{""type"":""PV""}]},""translatableTitles"":{""translatedTitleProperties"":[{""languageCode"":""fi"",""propertyDef"":21}]}}";

			var findings = JArray.Parse( Call( new CoVaultSettingsManager(), vault, "VaultSettings", "Validate", settings ) );

			Assert.Contains( findings, f => (string)f[ "path" ] == "Configuration.search.facetSources[0].propertyDefPV" && ( (string)f[ "message" ] ).Contains( "required" ) );
			Assert.Contains( findings, f => (string)f[ "path" ] == "Configuration.translatableTitles.translatedTitleProperties[0].propertyDef" && ( (string)f[ "message" ] ).Contains( "data type" ) );
		}

		[Fact]
		public void GetDomainGivesTheSchemaWithLabelsFromTheResources()
		{
			var domain = JObject.Parse( Call( new CoVaultSettingsManager(), NewVault(), "VaultSettings", "GetDomain" ) );

			Assert.Equal( "Vault Settings", (string)domain[ "name" ] );
			var thumbnails = domain[ "schema" ][ "members" ].Single( m => (string)m[ "key" ] == "thumbnails" );
			var size = thumbnails[ "members" ].Single( m => (string)m[ "key" ] == "thumbnailSize" );
			Assert.Equal( "Thumbnail size limit", (string)size[ "label" ] );
		}

		[Fact]
		public void GetClientSettingsReturnsTheStoredClientDocument()
		{
			var client = @"{""MFClient"":{""DocumentComparison"":{""Enabled"":true}}}";

			var vault = NewVault( client: client );

			var json = new CoVaultSettingsManager().GetClientSettings( vault, UserId );

			Assert.True( JToken.DeepEquals( JObject.Parse( client ), JObject.Parse( json ) ) );
		}

		[Fact]
		public void UnlicensedFeatureHidesItsSettings()
		{
			var vault = NewVault();
			var manager = new CoVaultSettingsManager();
			// The server passes on what its licence says (the stand-in server holds none).
			manager.SetLicenseForProductFeature( (long)ProductFeature.Title21CFRPart11, !vault.GetServerLicenseStatus().Expired );

			var domain = JObject.Parse( Call( manager, vault, "VaultSettings", "GetDomain" ) );

			var eventLog = domain[ "schema" ][ "members" ].Single( m => (string)m[ "key" ] == "eventLog" );
			var keys = eventLog[ "members" ].Select( m => (string)m[ "key" ] ).ToList();
			Assert.DoesNotContain( "userActionLogSettings", keys );
			Assert.Contains( "UserActionLogNodeEmpty", keys );
		}

		[Fact]
		public void SwitchedOffFeatureHidesItsSettings()
		{
			FlaggedFeatures.Server.F6632_DocumentComparison = false;
			try
			{
				var domain = JObject.Parse( Call( new CoVaultSettingsManager(), NewVault(), "VaultSettings", "GetDomain" ) );

				Assert.DoesNotContain( domain[ "schema" ][ "members" ], m => (string)m[ "key" ] == "documentComparison" );
			}
			finally
			{
				FlaggedFeatures.Server.F6632_DocumentComparison = true;
			}
		}
	}
}
