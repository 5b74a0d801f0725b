using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MFilesAPI;
using CyviRel.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	//------------------------------------------------------------------------------------
	/// <summary>
	/// Class for caching service and connection info.
	/// This is used for caching the parameters of old services and connections, which would otherwise be lost
	/// when the cloud agent shuts down.
	/// </summary>
	public class GroundLinkCache
	{
		/// <summary>
		/// Gets the namespace for services in named value storage.
		/// </summary>
		public string ServicesNamespace { get; protected set; } = "M-Files.GroundLink.RemoteServices";

		/// <summary>
		/// Gets the namespace for connections in named value storage.
		/// </summary>
		public string ConnectionsNamespace { get; protected set; } = "M-Files.GroundLink.RemoteConnections";

		/// <summary>
		/// Gets/sets the storage type.
		/// </summary>
		public MFNamedValueType StorageType { get; protected set; } = MFNamedValueType.MFNamedValueTypeVaultCached;

		//------------------------------------------------------------------------------------
		/// <summary>
		/// Loads services remote services.
		/// </summary>
		/// <param name="vault">Vault to work with.</param>
		/// <returns>A list of remote services.</returns>
		public virtual List<RemoteServiceInfo> LoadServices( Vault vault )
		{
			// Read the raw data.
			var services = Load<RemoteServiceInfo>( vault, ServicesNamespace );
			var connections = Load<RemoteConnectionInfo>( vault, ConnectionsNamespace );

			// Setup services.
			foreach( var service in services )
				foreach( var connection in connections )
				{
					if( connection.RemoteServiceGuid == service.RemoteGuid )
						service.AddConnection( connection, null );
				}

			return services;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Saves remote services to the cache.
		/// </summary>
		/// <param name="vault">The vault to work with.</param>
		/// <param name="services">Services to save.</param>
		public virtual void SaveServices( Vault vault, params IGroundLinkService[] services )
		{
			var servicesToWrite = new NamedValues();
			var connectionsToWrite = new NamedValues();

			foreach( var service in services )
			{
				if( service.IsConnected == false )
					continue; // Do not store services/connections that are not connected.

				// Store the service.
				string serviceKey = GetServiceKey( service.ServiceInfo );
				servicesToWrite[ serviceKey ] = JsonConvert.SerializeObject( service.ServiceInfo );

				// Store the connections.
				if( service is GroundLinkRepositoryService repositoryService )
				{
					foreach( var connection in repositoryService.Connections )
					{
						string connectionKey = GetConnectionKey( service.ServiceInfo, connection.Info );
						connectionsToWrite[ connectionKey ] = JsonConvert.SerializeObject( connection.Info );
					}
				}
				else if( service is GroundLinkObjectTypeService objectTypeService )
				{
					foreach( var connection in objectTypeService.ServiceInfo.GetEotConnections() )
					{
						string connectionKey = GetConnectionKey( service.ServiceInfo, connection.Item1 );
						connectionsToWrite[ connectionKey ] = JsonConvert.SerializeObject( connection.Item1 );
					}
				}
			}

			// Write.
			Save( vault, ServicesNamespace, servicesToWrite );
			Save( vault, ConnectionsNamespace, connectionsToWrite );

			// Cleanup obsolete connections; this is done by comparing the current connections to the
			// remote services in the storage.
			// We really shouldn't juggle with namespaces in the cache, but just to be safe.
			var connectionKeysToRemove = new MFilesAPI.Strings();
			var remoteServiceKeys = vault.NamedValueStorageOperations
				.GetNamedValues( StorageType, ServicesNamespace ).Names;

			foreach( string connectionKey in vault.NamedValueStorageOperations
				.GetNamedValues( StorageType, ConnectionsNamespace ).Names )
			{
				string serviceKeyFromConnection = connectionKey.Split( '.' )[ 0 ];
				if( remoteServiceKeys.Contains( serviceKeyFromConnection ) && connectionsToWrite.Contains( connectionKey ) == false )
					connectionKeysToRemove.Add( -1, connectionKey );
			}

			Remove( vault, ConnectionsNamespace, connectionKeysToRemove );
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Removes a set of services from the cache.
		/// </summary>
		/// <param name="vault">The vault to work with.</param>
		/// <param name="services">Services to remove.</param>
		public void ForgetServices( Vault vault, params IGroundLinkService[] services )
		{
			var serviceNamesToRemove = new MFilesAPI.Strings();
			var connectionNamesToRemove = new MFilesAPI.Strings();

			foreach( var service in services )
			{
				serviceNamesToRemove.Add( -1, GetServiceKey( service.ServiceInfo ) );

				if( service is GroundLinkRepositoryService repositoryService )
				{
					foreach( var connection in repositoryService.Connections )
						connectionNamesToRemove.Add( -1, GetConnectionKey( service.ServiceInfo, connection.Info ) );
				}
			}

			Remove( vault, ServicesNamespace, serviceNamesToRemove );
			Remove( vault, ConnectionsNamespace, connectionNamesToRemove );
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the named value storage key for a service.
		/// </summary>
		/// <param name="serviceInfo">The service information.</param>
		/// <returns>Cache key.</returns>
		public virtual string GetServiceKey( RemoteServiceInfo serviceInfo )
		{
			return serviceInfo.RemoteGuid.ToString( "N" ).ToLower();
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the named value storage key for a connection.
		/// </summary>
		/// <param name="serviceInfo">The service information.</param>
		/// <param name="connectionInfo">The connection information.</param>
		/// <returns>Cache key.</returns>
		public virtual string GetConnectionKey( RemoteServiceInfo serviceInfo, RemoteConnectionInfo connectionInfo )
		{
			return GetServiceKey( serviceInfo ) + "." + connectionInfo.Id;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets saved parameters.
		/// </summary>
		/// <typeparam name="T">Parameter set type.</typeparam>
		/// <param name="vault">The vault to work with.</param>
		/// <param name="ns">Namespace.</param>
		/// <returns>A list of the requested objects.</returns>
		protected virtual List<T> Load<T>( Vault vault, string ns )
		{
			var result = new List<T>();

			try
			{
				NamedValues namedValues =
					vault.NamedValueStorageOperations.GetNamedValues( StorageType, ns );

				foreach( var name in namedValues.Names )
				{
					try
					{
						var parameters = JsonConvert.DeserializeObject<T>( namedValues[ name ] as string );
						result.Add( parameters );
					}
					catch( Exception ) // Ignore errors.
					{
					}
				}
			}
			catch( Exception ) // Ignore errors.
			{
			}

			return result;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Writes values to named value storage.
		/// </summary>
		/// <param name="vault">The vault to work with.</param>
		/// <param name="ns">Namespace.</param>
		/// <param name="values">Values to write. These must be serialized prior to calling this method.</param>
		protected virtual void Save( Vault vault, string ns, NamedValues values )
		{
			if( values.Names.Count > 0 )
				vault.NamedValueStorageOperations.SetNamedValues( StorageType, ns, values );
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Removes values from named value storage.
		/// </summary>
		/// <param name="vault">The vault to work with.</param>
		/// <param name="ns">Namespace.</param>
		/// <param name="names">Values to remove.</param>
		protected virtual void Remove( Vault vault, string ns, MFilesAPI.Strings names )
		{
			if( names.Count > 0 )
				vault.NamedValueStorageOperations.RemoveNamedValues( StorageType, ns, names );
		}
	}
}
