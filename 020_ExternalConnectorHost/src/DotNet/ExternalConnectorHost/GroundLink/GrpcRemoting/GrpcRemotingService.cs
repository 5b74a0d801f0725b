/*
 * Serves the ground-link gRPC call on the server side. Each incoming call raises Authenticate,
 * whose handlers reject a client by throwing. The call's streams are then wrapped in a connection
 * object, announced through ClientConnected, and the call stays open until that connection closes.
 * Start binds this service to the host and port from the settings, and Stop kills the server.
 */
using Grpc.Core;
using System;
using System.Threading.Tasks;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public class GrpcRemotingServiceImpl
		: IRPCGroundLink.IRPCGroundLinkBase,
			IGrpcRemotingService
	{
		public Grpc.Core.Server GrpcServer { get; private set; } = null;

		#region RPCGroundLinkBase
		public override async Task OpenGroundLinkChannel(IAsyncStreamReader<GroundLinkMessage> requestStream, IServerStreamWriter<GroundLinkMessage> responseStream, ServerCallContext context)
		{
			// A handler that throws here ends the call before any connection object is created.
			this.Authenticate?.Invoke(this, new GroundLink.GrpcRemoting.GrpcAuthenticationEventArgs(context));

			var remoteConnection = new GrpcOpenClientConnection(requestStream, responseStream, context);
			this.ClientConnected?.Invoke(this, new GroundLink.GrpcRemoting.GrpcConnectionEventArgs(remoteConnection, null));

			// Returning from this method completes the RPC, so awaiting keeps the streams usable
			// for the whole lifetime of the connection.
			await remoteConnection.ClosedAsync();
		}
		#endregion

		#region IRemotingService
		public virtual event EventHandler<GrpcConnectionEventArgs> ClientConnected;
		public virtual event EventHandler<GrpcAuthenticationEventArgs> Authenticate;

		public virtual void Start(GrpcRemotingServiceSettings settings)
		{
			if (GrpcServer != null)
				throw new Exception("Already started.");

			var listening = settings.VaultServer;
			Grpc.Core.Server server = new Grpc.Core.Server
			{
				Services = { IRPCGroundLink.BindService(this) },
				Ports =
				{
					new ServerPort(listening.Host, listening.Endpoint, ServerCredentials.Insecure)
				}
			};

			server.Start();

			GrpcServer = server;
		}

		public virtual void Stop()
		{
			var server = GrpcServer;
			// Cleared before the kill, so Start can be called again once Stop returns.
			GrpcServer = null;

			server.KillAsync().Wait();
		}
		#endregion
	}
}
