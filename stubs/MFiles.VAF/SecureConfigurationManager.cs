// Stand-in for MFiles.VAF.Configuration: an application's settings of type T kept as JSON in the vault's named-value
// storage, with [Security] rules for what the admin tool sees and saves, and the editor schema.
using System.Resources;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration
{
	/// <summary>Where configuration JSON is kept.</summary>
	public interface IConfigurationStorage
	{
		string ReadConfigurationData( Vault vault, string ns, string key );
		bool ReadConfigurationData( Vault vault, string ns, string key, out string data );
		void SaveConfigurationData( Vault vault, string ns, string data, string key );
	}

	/// <summary>Keeps configuration JSON as a named value of the given type.</summary>
	public class ConfigurationStorageInVault : IConfigurationStorage
	{
		public MFNamedValueType NamedValueType { get; private set; }

		public ConfigurationStorageInVault( MFNamedValueType namedValueType = MFNamedValueType.MFConfigurationValue )
		{
			this.NamedValueType = namedValueType;
		}

		public string ReadConfigurationData( Vault vault, string ns, string key )
		{
			string data;
			this.ReadConfigurationData( vault, ns, key, out data );
			return data;
		}

		public bool ReadConfigurationData( Vault vault, string ns, string key, out string data )
		{
			var values = vault.NamedValueStorageOperations.GetNamedValues( this.NamedValueType, ns );
			data = values.Contains( key ) ? values[ key ] as string : null;
			return data != null;
		}

		public void SaveConfigurationData( Vault vault, string ns, string data, string key )
		{
			var values = new NamedValues();
			values[ key ] = data;
			vault.NamedValueStorageOperations.SetNamedValues( this.NamedValueType, ns, values );
		}
	}

	public class SecureConfigurationManager<T> where T : class, new()
	{
		public string Namespace { get; private set; }
		public string Key { get; private set; }
		public IConfigurationStorage Storage { get; private set; }
		public ResourceManager ResourceManager { get; set; }
		protected SecuritySettings<T> Security { get; private set; }

		public SecureConfigurationManager( string ns, string key, SecurityAttribute.UserLevel defaultLevel, IConfigurationStorage storage )
		{
			this.Namespace = ns;
			this.Key = key;
			this.Storage = storage ?? new ConfigurationStorageInVault();
			this.Security = new SecuritySettings<T>( defaultLevel );
		}

		public virtual string LoadText( Vault vault )
		{
			return this.Storage.ReadConfigurationData( vault, this.Namespace, this.Key ) ?? "{}";
		}

		public virtual T Load( Vault vault )
		{
			return this.Deserialize( this.LoadText( vault ) );
		}

		public virtual T Deserialize( string json )
		{
			return JsonConvert.DeserializeObject<T>( string.IsNullOrWhiteSpace( json ) ? "{}" : json ) ?? new T();
		}

		/// <summary>The stored settings for the admin tool, passwords removed.</summary>
		public virtual string LoadRedactedText( IConfigurationRequestContext context )
		{
			return this.Security.StripPasswords( context, JObject.Parse( this.LoadText( context.Vault ) ) );
		}

		/// <summary>Stores settings from the admin tool: members above the user's level and passwords left out keep their
		/// stored values. Returns the stored settings.</summary>
		public virtual T SaveRedactedText( IConfigurationRequestContext context, string configuration )
		{
			var submitted = JObject.Parse( configuration );
			var json = this.Security.EnforceSecurityAttribute( context, JObject.Parse( this.LoadText( context.Vault ) ), ref submitted );
			var settings = this.Deserialize( json );
			this.Storage.SaveConfigurationData( context.Vault, this.Namespace, json, this.Key );
			return settings;
		}

		public virtual Schema GetSchema( IConfigurationRequestContext context )
		{
			return new SchemaGenerator { ResourceManager = this.ResourceManager, ConfigurationRequestContext = context }.GenerateSchema( typeof( T ) );
		}
	}
}
