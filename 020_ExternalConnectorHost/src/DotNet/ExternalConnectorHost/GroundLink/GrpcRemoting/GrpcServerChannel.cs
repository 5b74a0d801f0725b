/*
 * Chooses one of two gRPC services to listen with, based on the settings, hooks its authentication
 * and connection events, and registers each accepted connection with the base channel.
 * StartListening and StopListening run one at a time under serviceLock. A failed start unhooks the
 * handlers and clears the state before rethrowing. Authentication accepts a client only when its
 * shared-key header exactly matches one of the configured secrets.
 */
using System;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public interface IGrpcRemotingService
	{
		event EventHandler<GrpcConnectionEventArgs> ClientConnected;
		event EventHandler<GrpcAuthenticationEventArgs> Authenticate;

		void Start(GrpcRemotingServiceSettings settings);
		void Stop();
	}

	public class GrpcServerChannel
		: GrpcChannelBase
	{
		private readonly object serviceLock = new object();
		/// <summary>
		/// Kept while listening so OnAuthenticateClient can read the secrets; when it is null,
		/// every authentication is denied.
		/// </summary>
		GrpcRemotingServiceSettings settings;
		public override string ChannelName => "grpc-server";
		public MFServerRemotingService MFServerRemotingService { get; private set; }
		public GrpcRemotingServiceImpl VaultRemotingService { get; private set; }

		public IGrpcRemotingService ActiveService { get; private set; }
		public bool IsListening => (this.ActiveService != null);

		public GrpcServerChannel(MFServerRemotingService mfServerService, GrpcRemotingServiceImpl vaultService = null)
		{
			if (mfServerService == null) throw new ArgumentNullException("mfServerService");
			this.MFServerRemotingService = mfServerService;
			this.VaultRemotingService = vaultService ?? new GrpcRemotingServiceImpl();
		}

		public override void StartListening(object data)
		{
			StartListening((GrpcRemotingServiceSettings)data);
		}

		public virtual void StartListening(GrpcRemotingServiceSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings");

			lock (this.serviceLock)
			{
				if (this.ActiveService != null)
					throw new InvalidOperationException("Already listening.");

				try
				{
					// A dedicated vault server uses the internally owned gRPC service; otherwise
					// the M-Files server remoting service passed to the constructor listens.
					this.ActiveService = settings.UseDedicatedVaultServer
						? (IGrpcRemotingService)this.VaultRemotingService : this.MFServerRemotingService;

					this.ActiveService.Authenticate += OnAuthenticateClient;
					this.ActiveService.ClientConnected += OnClientConnected;

					// Stored before Start so that a client connecting right away already finds the
					// secrets.
					this.settings = settings;
					this.ActiveService.Start(settings);
				}
				catch (Exception)
				{
					if (ActiveService != null)
					{
						this.ActiveService.Authenticate -= OnAuthenticateClient;
						this.ActiveService.ClientConnected -= OnClientConnected;
					}
					this.ActiveService = null;
					this.settings = null;
					throw;
				}
			}
		}

		public override void StopListening(object data)
		{
			lock (this.serviceLock)
			{
				if (this.ActiveService == null) return;

				// make sure we don't receive connections while destorying
				var service = this.ActiveService;
				this.ActiveService = null;
				// Once settings is cleared, any authentication still in progress is denied while
				// the connections are destroyed.
				this.settings = null;
				service.Authenticate -= OnAuthenticateClient;
				service.ClientConnected -= OnClientConnected;
				this.DestroyAllConnections();
				service.Stop();
			}
		}

		private void OnClientConnected(object sender, GrpcConnectionEventArgs e)
		{
			this.RegisterConnection(e.Connection);
		}

		private void OnAuthenticateClient(object sender, GrpcAuthenticationEventArgs e)
		{
			// Denies the client when there are no settings, no secrets, no shared-key header, or a
			// value that is not in the list.
			if (this.settings?.SharedSecrets != null
				&& e.Headers.TryGetValue("cyvirel-groundlink-sharedkey", out string sharedKey)
				&& this.settings.SharedSecrets.Contains(sharedKey))
			{
				// Accept connections, if a shared key was provided and it was found in the setting's access keys.
				return;
			}

			// If no other check gave authentication, deny access.
			throw new Grpc.Core.RpcException(new Grpc.Core.Status(Grpc.Core.StatusCode.PermissionDenied,
				ErrorStrings.GroundLink_AccessDenied));
		}
	}
}
