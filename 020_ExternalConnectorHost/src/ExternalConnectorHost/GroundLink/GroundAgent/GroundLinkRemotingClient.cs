/*
 * Keeps a remoting client connected to a cloud agent over a gRPC channel, using one debounced
 * timer both to retry connecting and to ping the agent. Start registers the channel, applies
 * settings and schedules Connect at once. Connect opens the channel, pings a remote CloudAgent
 * proxy and then schedules KeepAlive, which reschedules itself while pings succeed. Failures close
 * the channel connection; the channel's Disconnected event runs OnDisconnected, which clears the
 * agent, records LastError and schedules the next Connect while running. Stop clears state,
 * cancels pending work and unregisters the channel.
 */
using System;
using System.Collections.Generic;
using CyviRel.ExternalConnectorHost.GroundLink.CloudAgent;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    public class GroundLinkRemotingClient
    {
        /// <summary>
        /// Guards IsRunning transitions and settings changes; Connect and KeepAlive hold it only
        /// for their opening check, so the remote calls that follow run outside it.
        /// </summary>
        private readonly object channelLock = new object();

        /// <summary>
        /// Set by Start and reset to null by Stop; the scheduled methods read it without taking the
        /// lock.
        /// </summary>
        private GrpcClientChannelSettings settings;

        private readonly GrpcClientChannel channel;
        private readonly RemotingServicesOperations remotingOps;

        /// <summary>
        /// Reconnect and keep-alive work both go through this one debouncer, and Stop cancels
        /// whatever is pending.
        /// </summary>
        private readonly Debouncer keepConnectedDebouncer;

        public GroundLinkLogger Logger { get; private set; }

        public virtual bool IsRunning { get; set; }

        /// <summary>
        /// Becomes true only after Connect has pinged the new proxy; Stop and OnDisconnected set
        /// CloudAgent back to null.
        /// </summary>
        public virtual bool IsConnected => CloudAgent != null;

        public virtual CyviRel.GroundLink.CloudAgent CloudAgent { get; protected set; }
        public virtual event EventHandler<GrpcConnectionEventArgs> Connected;
        public virtual event EventHandler<GrpcConnectionEventArgs> Disconnected;
        public DateTime TimeOfDisconnect { get; private set; }
        public DateTime TimeOfConnectTry { get; private set; }

        public string LastError { get; set; }

        /// <summary>
        /// Any collaborator left null is created here. TimeOfDisconnect starts at construction
        /// time, and the Disconnected handler is attached once for the client's whole lifetime.
        /// </summary>
        public GroundLinkRemotingClient(GroundLinkLogger logger = null, GrpcClientChannel channel = null, RemotingServicesOperations remotingOps = null, Debouncer keepConnectedDebouncer = null)
        {
            Logger = logger;
            this.channel = channel ?? new GrpcClientChannel();
            this.remotingOps = remotingOps ?? new RemotingServicesOperations();
            this.keepConnectedDebouncer = keepConnectedDebouncer ?? new Debouncer();
            TimeOfDisconnect = DateTime.Now;
            this.channel.Logger = Logger;
            this.channel.Disconnected += OnDisconnected;
        }

        public virtual void Start(GrpcClientChannelSettings settings)
        {
            lock (channelLock)
            {
                if (IsRunning)
                    throw new InvalidOperationException("Client is already running.");
                Logger?.Info(Strings.GroundLink_ClientStarting);

                // Set before the try so that the Stop call in the catch performs its cleanup,
                // since Stop returns early when not running.
                IsRunning = true;

                try
                {
                    remotingOps.RegisterChannel(channel, false);
                    GroundLinkAssemblyResolver.Enable();
                    this.settings = settings;
                    channel.SetTimeouts(this.settings.Timeouts);
                    channel.MaxMessageSizeToSend = this.settings.MaxMessageSizeToSend;
                    // A delay of 0 still runs Connect through the debouncer rather than inline in
                    // Start.
                    ScheduleTask(Connect, 0);
                }
                catch (Exception)
                {
                    // Undo all.
                    Stop();
                    throw;
                }
            }
        }

        public virtual void Stop()
        {
            lock (channelLock)
            {
                if (!IsRunning)
                    return;

                Logger?.Info(Strings.GroundLink_ClientStopping);

                IsRunning = false;
                // Because the agent is cleared and IsRunning is false first, a Disconnected event
                // raised while the channel stops takes the informational branch of OnDisconnected
                // and schedules no reconnect.
                this.CloudAgent = null;
                keepConnectedDebouncer.Cancel();

                settings = null;
                channel.StopListening(null);
                remotingOps.UnregisterChannel(channel);
            }
        }

        private void ScheduleNextKeepAlive()
        {
            ScheduleTask(KeepAlive, settings.KeepAliveIntervalSeconds);
        }

        private void ScheduleNextReconnect()
        {
            ScheduleTask(Connect, settings.ReconnectIntervalSeconds);
        }

        private void ScheduleTask(System.Action action, int delaySeconds)
        {
            // Converts seconds to milliseconds: for example, a 30-second interval becomes 30000.
            keepConnectedDebouncer.Schedule(action, delaySeconds * 1000);
        }

        private void KeepAlive()
        {
            lock (channelLock)
            {
                if (!IsRunning)
                    return;
            }

            try
            {
                // Check that the remote application has not been closed.
                var pingInfo = new GroundClientPingInfo(remotingOps.GetServerIdentity());
                var pingResponse = RemoteCallControl.Quick(() => CloudAgent.Ping(pingInfo));
                // An agent that answers but reports no remote application counts as a failed ping.
                if (!pingResponse.RemoteApplicationFound)
                    throw new Exception(ErrorStrings.GroundLink_ZombieApplication);

                // Everything is well, let's keep on checking.
                ScheduleNextKeepAlive();
            }
            catch (Exception ex)
            {
                if (ex is TimeoutException)
                {
                    var lastReceive = channel?.Connection?.LastMessageReceived;
                    // A timed-out ping is tolerated if a message arrived within one keep-alive
                    // interval. With a 30-second interval, a message 12 s ago passes because 12 <
                    // 30, whereas one 45 s ago closes the connection.
                    if (lastReceive != null && (DateTime.Now - lastReceive.Value).TotalSeconds < settings.KeepAliveIntervalSeconds)
                    {
                        Logger?.Debug(Strings.GroundLink_PingTimedOutStillHealthy, ex);
                        ScheduleNextKeepAlive();
                        return;
                    }
                }
                // Closing with the exception lets OnDisconnected log it and start the reconnect
                // cycle.
                channel?.Connection?.Close(ex);
            }
        }

        private void Connect()
        {
            lock (channelLock)
            {
                // Makes a stray scheduled Connect harmless once the client is stopped or already
                // connected.
                if (!IsRunning || IsConnected)
                    return;
            }

            // Attempt to connect.
            TimeOfConnectTry = DateTime.Now;
            try
            {
                // Identifies the vault, the service kind and this process's remoting server
                // identity to the remote side.
                var connectionAttributes = new Dictionary<string, string>
                {
                    {"cyvirel-groundlink-vault", settings.VaultGuid},
                    {"cyvirel-groundlink-service", "ExternalConnector"},
                    {"cyvirel-remoting-server-id", remotingOps.GetServerIdentity() }
                };

                channel.Connect(settings, connectionAttributes);

                var agentUri = $"{channel.GetChannelUri()}/CloudAgent.rem";
                var newCloudAgent = remotingOps.CreateRemoteObject<CloudAgentApplication>(agentUri);
                // The proxy is verified before it is published as CloudAgent, so IsConnected never
                // reports an agent that did not answer.
                RemoteCallControl.Quick(() => newCloudAgent.Ping(null));
                Logger?.Info(Strings.GroundLink_ConnectedToVault);
                CloudAgent = new CyviRel.GroundLink.CloudAgent(newCloudAgent);
                ScheduleNextKeepAlive();
            }
            catch (Exception ex)
            {
                // Returns before Connected is raised; OnDisconnected schedules any retry from
                // here.
                channel?.Connection?.Close(ex);
                return;
            }

            // MinValue marks a live connection, so the next disconnect records its own time.
            TimeOfDisconnect = DateTime.MinValue;
            LastError = null;

            Connected?.Invoke(this, new GrpcConnectionEventArgs(channel.Connection, null));
        }

        private void OnDisconnected(object sender, GrpcConnectionEventArgs eventArgs)
        {
            // Only the first disconnect after a successful connect stamps the time; later failed
            // retries keep it, so it marks when the outage began.
            if (TimeOfDisconnect == DateTime.MinValue)
                TimeOfDisconnect = DateTime.Now;

            string message = "";
            // A null agent means a connect attempt failed or the client was stopped; subscribers
            // get Disconnected only when a live agent is lost.
            if (this.CloudAgent == null)
            {
                if (IsRunning)
                {
                    // Log only. We will attempt to restart soon.
                    message = Strings.GroundLink_ConnectToVaultFailed;
                    Logger?.Warn(message, eventArgs.Exception);
                }
                else
                {
                    message = Strings.GroundLink_DisconnectedFromVault;
                    Logger?.Info(message);
                }
            }
            else
            {
                message = Strings.GroundLink_DisconnectedFromVault;
                Logger?.Warn(message, eventArgs.Exception);
                this.CloudAgent = null;
                Disconnected?.Invoke(this, eventArgs);
            }

            if (eventArgs.Exception != null)
            {
                var errorMessage = eventArgs.Exception.Message;
                // For an AggregateException, the first inner exception's message is used instead
                // of the wrapper's.
                if (eventArgs.Exception is AggregateException)
                    errorMessage = eventArgs.Exception.InnerException.Message;

                // The result looks like the status text, a newline, then the exception message.
                message += "\n" + errorMessage;
            }

            LastError = message;

            if (IsRunning)
                ScheduleNextReconnect();
        }

        /// <summary>
        /// Tests if the service is running with the given settings.
        /// </summary>
        public virtual bool RunningWithSettings(GrpcClientChannelSettings settings)
        {
            lock (channelLock)
            {
                // Returns false whenever no agent is connected, even if running; otherwise it
                // compares only the significant properties.
                return IsConnected &&
                    this.settings.SignificantPropertiesEqual(settings);
            }
        }

        /// <summary>
        /// Updates the groundlink server settings for those settings that are safe to update without a restart.
        /// </summary>
        public virtual void UpdateSafeSettings(GrpcClientChannelSettings settings)
        {
            lock (channelLock)
            {
                if (IsRunning)
                {
                    // Copies only the properties that can change without reconnecting, then
                    // reapplies timeouts and message size exactly as Start does.
                    this.settings.UpdateInsignificantPropertiesFrom(settings);
                    channel.SetTimeouts(this.settings.Timeouts);
                    channel.MaxMessageSizeToSend = this.settings.MaxMessageSizeToSend;
                }
            }
        }
    }
}
