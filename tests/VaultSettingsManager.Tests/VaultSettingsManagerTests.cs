using System.Linq;
using CyviRel.VaultSettingsManager;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace VaultSettingsManager.Tests
{
	/// <summary>The jobs of the vault settings manager, called as the server calls CoVaultSettingsManager.</summary>
	public class VaultSettingsManagerTests
	{
		const string Method = "MFiles.VaultSettings.BuiltInVaultExtensionMethod";
		const int UserId = 1;

		static Vault NewVault( string configuration = null, string client = null )
		{
			var vault = new Vault();
			var values = new NamedValues();
			if( configuration != null )
				values[ "configuration" ] = configuration;
			if( client != null )
				values[ "client" ] = client;
			vault.NamedValueStorageOperations.SetNamedValues( (MFNamedValueType)8, "M-Files.Settings", values );
			return vault;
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
		public void ValidateReportsVaultReferencesThatDoNotResolve()
		{
			var vault = NewVault();
			var settings = @"{""search"":{""indexes"":[]},""translatableTitles"":{""translatedTitleProperties"":[{""languageCode"":""fi"",""propertyDef"":""NoSuchAlias""}]}}";

			var findings = JArray.Parse( Call( new CoVaultSettingsManager(), vault, "VaultSettings", "Validate", settings ) );

			Assert.Contains( findings, f => (string)f[ "Type" ] == "Error" && ( (string)f[ "Message" ] ).Contains( "NoSuchAlias" ) );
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

			var json = new CoVaultSettingsManager().GetClientSettings( NewVault( client: client ), UserId );

			Assert.True( JToken.DeepEquals( JObject.Parse( client ), JObject.Parse( json ) ) );
		}

		[Fact]
		public void UnlicensedFeatureHidesItsSettings()
		{
			var manager = new CoVaultSettingsManager();
			// The server passes on what its licence says; the stand-in server is unlicensed.
			manager.SetLicenseForProductFeature( (long)ProductFeature.Title21CFRPart11, false );

			var domain = JObject.Parse( Call( manager, NewVault(), "VaultSettings", "GetDomain" ) );

			var eventLog = domain[ "schema" ][ "members" ].Single( m => (string)m[ "key" ] == "eventLog" );
			var keys = eventLog[ "members" ].Select( m => (string)m[ "key" ] ).ToList();
			Assert.DoesNotContain( "userActionLogSettings", keys );
			Assert.Contains( "UserActionLogNodeEmpty", keys );
		}
	}
}
