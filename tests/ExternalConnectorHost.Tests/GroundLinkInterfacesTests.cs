using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.GroundLink;
using Xunit;

namespace ExternalConnectorHost.Tests
{
	public class GroundLinkInterfacesTests
	{
		// A ground application of the first interface version only.
		class V1Application : IGroundApplicationV1
		{
			public Dictionary<RemoteServiceInfo, IRepositoryConnectorService> Services = new Dictionary<RemoteServiceInfo, IRepositoryConnectorService>();
			public string Ping() => "v1";
			public Dictionary<RemoteServiceInfo, IRepositoryConnectorService> InitializeRemoteRepositoryServices( IOperationContext operationContext, IServerAccess serverAccess ) => Services;
			public void Disconnect() { }
			public string ExecuteExtensionMethodWithAccessCheck( IOperationContext operationContext, IExtensionMethodTarget target, string instance, string method, string input ) => input;
		}

		[Fact]
		public void CloudAgentGetsTheRepositoryServicesOfAFirstVersionGroundApplication()
		{
			var app = new V1Application();
			var info = new RemoteServiceInfo { Guid = Guid.NewGuid(), Name = "Folders", ServiceType = ServiceType.RepositoryProvider };
			app.Services.Add( info, null );

			var services = new GroundApplication( app ).InitializeRemoteServices( null, null );

			Assert.Equal( new[] { info }, services.Keys.ToArray() );
		}

		[Fact]
		public void RemoteServiceInfoCarriesItsConnectionsAcrossTheWire()
		{
			var info = new RemoteServiceInfo { Guid = Guid.NewGuid(), Name = "Folders" };
			info.AddConnection( new RemoteConnectionInfo { Id = "docs", VaultGuid = Guid.NewGuid() }, null );

			var formatter = new BinaryFormatter();
			var stream = new MemoryStream();
			formatter.Serialize( stream, info );
			stream.Position = 0;
			var received = (RemoteServiceInfo) formatter.Deserialize( stream );

			var connection = received.GetConnections().Single();
			Assert.Equal( "docs", connection.Item1.Id );
			Assert.Equal( "docs", connection.Item1.Name );
			Assert.Equal( info, received );
		}
	}
}
