using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	//----------------------------------------------------------------------------------------
	/// <summary>
	/// Remoting server for the GroundLink cloud agent.
	/// </summary>
	public class GroundLinkRemotingServer
	{
		private GrpcServerChannel channel;
		private CloudAgentSettings settings;

		private readonly RemotingServicesOperations remotingOps;
		private readonly object channelLock = new object();

		/// <summary>
		/// Gets the underlying cloud agent object.
		/// </summary>
		public CloudAgentApplication CloudAgent { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the cloud agent is running.
		/// </summary>
		public virtual bool IsRunning { get; protected set; }

		/// <summary>
		/// Raised when a client connects.
		/// </summary>
		public virtual event EventHandler<GrpcConnectionEventArgs> Connected;

		/// <summary>
		/// Raised when a client disconnects.
		/// </summary>
		public virtual event EventHandler<GrpcConnectionEventArgs> Disconnected;

		/// <summary>
		/// Gets/sets the logger to use.
		/// </summary>
		public GroundLinkLogger Logger { get; protected set; }

		/// <summary>
		/// Gets the remoting service.
		/// </summary>
		public MFServerRemotingService MFServerRemotingService { get; protected set; }

		/// <summary>
		/// Gets the last error that was encountered.
		/// </summary>
		public Exception LastError { get; protected set; }

		public GroundLinkRemotingServer( GrpcServerChannel channel = null, RemotingServicesOperations remotingOps = null )
		{
			this.channel = channel;
			this.remotingOps = remotingOps ?? new RemotingServicesOperations();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~GroundLinkRemotingServer()
		{
			Stop();
		}

		//------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes the remote server.
		/// </summary>
		/// <param name="cloudAgent">Cloud agent.</param>
		/// <param name="logger">An (optional) logger for logging purposes.</param>
		public virtual void Initialize( CloudAgentApplication cloudAgent, MFServerRemotingService mfServerRemotingService, GroundLinkLogger logger = null )
		{
			if( cloudAgent == null )
				throw new ArgumentNullException( nameof( cloudAgent ) );

			if( CloudAgent != null )
				throw new InvalidOperationException( "Already initialized." );

			if( mfServerRemotingService == null )
				throw new ArgumentNullException( nameof(mfServerRemotingService) );

			CloudAgent = cloudAgent;
			Logger = logger;

			// Setup channel.
			if( channel == null )
			{
				channel = new GrpcServerChannel( mfServerRemotingService );
				channel.Logger = Logger;
			}
			channel.Connected += OnConnected;
			channel.Disconnected += OnDisconnected;

			// Register remote services.
			remotingOps.MarshalObject( CloudAgent, "CloudAgent.rem" );
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Starts the gRPC server.
		/// </summary>
		/// <param name="settings">Agent settings to use.</param>
		/// <returns><c>true</c> if the server was started successfully, <c>false</c> otherwise.</returns>
		public virtual bool Start( CloudAgentSettings settings )
		{
			if( settings == null )
				throw new ArgumentNullException( nameof( settings ) );
			if( CloudAgent == null )
				throw new InvalidOperationException( "Not yet initialized." );

			lock( channelLock )
			{
				if( IsRunning )
					throw new InvalidOperationException( "The server is already running." );

				IsRunning = true;
				LastError = null;

				// Enable assembly resolution for the service.
				GroundLinkAssemblyResolver.Enable();
					
				// Start the gRPC channel.
				try
				{
					this.settings = settings.Clone();

					// Setup communication settings.
					channel.SetTimeouts( this.settings.Service.Timeouts );
					channel.MaxMessageSizeToSend = this.settings.Service.MaxMessageSizeToSend;

					// Register the channel.
					remotingOps.RegisterChannel( channel, ensureSecurity: false );

					channel.StartListening( this.settings.Service );

					if( channel.ActiveService == channel.MFServerRemotingService )
					{
						Logger?.Info( Strings.GroundLink_CommonServerStarted );
					}
					else if( channel.ActiveService == channel.VaultRemotingService )
					{
						var vaultServerParams = settings.Service.VaultServer;
						Logger?.Info( string.Format( Strings.GroundLink_VaultSpecificServerStarted, vaultServerParams.Host, vaultServerParams.Endpoint ) );
					}

					return true;
				}
				catch( Exception ex )
				{
					// Oops!
					LastError = ex;
					Stop();
					Logger?.Error( Strings.GroundLink_ServerStartFailed, ex );
					return false;
				}
			}
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Stops the gRPC server.
		/// </summary>
		public virtual void Stop()
		{
			lock( channelLock )
			{
				if( IsRunning == false )
					return;

				IsRunning = false;
				settings = null;
				Logger?.Info( Strings.GroundLink_ServerStopping );

				try
				{
					remotingOps.UnregisterChannel( channel );
				}
				catch( Exception ex )
				{
					Logger?.Error( null, ex );
				}

				try
				{
					channel.StopListening( null );
				}
				catch( Exception ex )
				{
					Logger?.Error( null, ex );
				}
			}
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gives a value stating whether the running configuration are compatible with the given settings.
		/// </summary>
		/// <param name="settings">Settings.</param>
		/// <returns><c>true</c> if the current server process can accept the given settings.</returns>
		public virtual bool RunningWithSettings( CloudAgentSettings settings )
		{
			lock( channelLock )
			{
				return IsRunning && this.settings.SignificantPropertiesEqual( settings );
			}
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Updates the running settings with the given ones.
		/// </summary>
		/// <param name="settings">Settings.</param>
		public virtual void UpdateSafeSettings( CloudAgentSettings settings )
		{
			if( settings == null || this.settings == null )
				return;

			this.settings.Service.UpdateInsignificantPropertiesFrom( settings.Service );

			// Update channel.
			channel.SetTimeouts( this.settings.Service.Timeouts );
			channel.MaxMessageSizeToSend = this.settings.Service.MaxMessageSizeToSend;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Closes an active service connection.
		/// </summary>
		/// <param name="connectionId">Connection's ID.</param>
		public virtual void CloseConnection( string connectionId )
		{
			var connection = channel.GetConnection( connectionId );
			if( connection != null && connection.Id == connectionId )
				connection.Close();
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gives a value indicating whether there's a connection with the given ID.
		/// </summary>
		/// <param name="connectionId">Connection ID.</param>
		/// <returns><c>true</c> if the connection is active.</returns>
		public virtual bool ConnectionActive( string connectionId )
		{
			var connection = channel.GetConnection( connectionId );
			return connection != null && connection.Id == connectionId;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets an active connection.
		/// </summary>
		/// <param name="connectionId">Connection ID.</param>
		/// <returns>The connection object, or <c>null</c> if the connection is not active.</returns>
		public virtual IGrpcRemotingConnection GetActiveConnection( string connectionId )
		{
			var connection = channel.GetConnection( connectionId );
			return connection != null && connection.Id == connectionId ? 
				connection : null;
		}
		//------------------------------------------------------------------------------------
		private void OnConnected( object sender, GrpcConnectionEventArgs eventArgs )
		{
			Logger?.Debug( string.Format( Strings.GroundLink_ClientConnected, eventArgs.Connection.Id ) );
			Connected?.Invoke( this, eventArgs );
		}
		//------------------------------------------------------------------------------------
		private void OnDisconnected( object sender, GrpcConnectionEventArgs eventArgs )
		{
			Logger?.Debug( string.Format( Strings.GroundLink_ClientDisconnected, eventArgs.Connection.Id ), eventArgs.Exception );
			Disconnected?.Invoke( this, eventArgs );
		}
	}
}
