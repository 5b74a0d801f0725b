/*
 * Runs the ground agent as an application that has no repository connections of its own and
 * appears in the admin configuration tree as one node. Initialize stores the application context,
 * registers this instance as the root node of an admin configuration manager for connector
 * domains, and loads the settings. The dashboard, status and extension-method calls all depend on
 * that state, so Initialize must run first. Configuration reads, schema, validation and saves go
 * through the settings helper. The dashboard and GetApplicationStatuses both collect the
 * GroundLinkStatusInfo extensions published by other applications, either to render them as panels
 * or to serialize them to JSON.
 */
using CyviRel.ExternalConnectorHost.GroundLink.GroundAgent;
using CyviRel.ExternalConnectorHost.GroundLink.Configuration;
using CyviRel.Extensibility;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.ExternalRepositories;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using MFiles.VAF.Configuration.Domain.Dashboards;
using MFiles.VAF.Configuration.Domain;
using MFilesAPI;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
	/// <summary>
	/// One object plays three roles: the application, its single service, and the configuration
	/// domain node shown to administrators.
	/// </summary>
	internal class GroundAgentApplication
		: ApplicationBase
		, IRepositoryConnectorService
		, IServiceConfigurationDomainNode
	{
		const string NvsNamespace = "M-Files.Settings";
		const string NvsKey = "GroundAgent";

		public static Guid AppGuid { get; private set; } =
			Guid.Parse( "{2D3B57A0-4F72-41DC-91FF-3302339AFF09}" );

		/// <summary>
		/// Set by the constructor, or defaulted to GroundAgentSettingsHelper; loads, redacts,
		/// describes and validates the stored settings.
		/// </summary>
		SettingsHelper<GroundAgentSettings> settingsHelper;
		ImlAdminConfigurationManager adminManager;
		/// <summary>
		/// Cached settings, set in Initialize and replaced on each SaveConfiguration; the dashboard
		/// and status summary read this copy without reloading.
		/// </summary>
		GroundAgentSettings settings;

		/// <summary>
		/// Set by Initialize and Reinitialize; PermanentVault and every server-access call
		/// dereference it, so they throw if used before Initialize.
		/// </summary>
		IApplicationContext appContext;
		public MFilesAPI.Vault PermanentVault => appContext.PermanentVault;

		/// <summary>
		/// Passing null makes the other constructor fall back to the default settings helper.
		/// </summary>
		public GroundAgentApplication()
			: this( null )
		{
		}

		/// <summary>
		/// Copied from the static AppGuid, so ServiceId and GetID report the same fixed identifier
		/// for every instance.
		/// </summary>
		public Guid Guid { get; private set; } = AppGuid;

		public GroundAgentApplication( SettingsHelper<GroundAgentSettings> settingsHelper = null )
		{
			this.settingsHelper = settingsHelper ?? new GroundAgentSettingsHelper();
		}

		public override void Initialize( IOperationContext operationContext, IApplicationContext applicationContext )
		{
			this.appContext = applicationContext;

			// Requests forwarded from ExecuteExtensionMethod are routed through this manager to
			// the node registered below.
			this.adminManager = new ImlAdminConfigurationManager(
				this.PermanentVault,
				global::MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains,
				AppGuid );
			adminManager.AddRootNode( this );

			// Settings are read through the operation's transaction vault, not the permanent
			// vault.
			settings = settingsHelper.Load( operationContext.TransactionVault );
		}

		public override void Reinitialize( IOperationContext operationContext, IApplicationContext applicationContext )
		{
			// Only the context is refreshed; the admin manager and settings from Initialize are
			// kept as they are.
			this.appContext = applicationContext;
		}

		public override void Uninitialize( IOperationContext operationContext, IApplicationContext applicationContext )
		{
		}



		public override IEnumerable<IService> Services
		{
			get
			{
				// The application exposes itself as its single service.
				return new IService[] { this };
			}
		}

		public string Name
		{
			get
			{
				return Strings.GroundLink_ProxyApplicationName;
			}
		}

		public IEnumerable<string> GetRepositoryConnectionIds( IOperationContext operationContext, bool refresh )
		{
			// Always empty, so the host never has a connection id to pass to
			// CreateRepositoryConnection.
			return new string[0];
		}

		public IRepositoryConnection CreateRepositoryConnection( IOperationContext operationContext, string connectionId )
		{
			// The ground agent has no connections of its own (see GetRepositoryConnectionIds).
			throw new KeyNotFoundException( connectionId );
		}

		public  bool CheckExtensionMethodAccess( IOperationContext operationContext, string instance, string method )
		{
			return true;
		}

		public string ExecuteExtensionMethod( IOperationContext operationContext, string instance, string method, string input )
		{
			// GetApplicationStatuses is answered directly; any other method name is treated as a
			// configuration request and handed to the admin manager with a context built on the
			// transaction vault.
			if ( method == "GetApplicationStatuses" )
			{
				return this.GetApplicationStatuses();
			}
			var context = new ImlConfigurationRequestContext( operationContext.TransactionVault );
			return this.adminManager.ProcessRequest( context, input, method, input );
		}

		public string ServiceId
		{
			get
			{
				// The "D" format gives hyphenated lowercase hex without braces, e.g.
				// 2d3b57a0-4f72-41dc-91ff-3302339aff09.
				return Guid.ToString( "D" );
			}
		}

		private string Escape( string content )
		{
			// Replaces <, >, &, " and ' with XML entities so that localized text and the time can
			// be placed inside the dashboard's raw HTML.
			return SecurityElement.Escape( content );
		}





		#region IServiceConfigurationDomainNode

		public IEnumerable<IConfigurationDomainNode> GetSubDomainNodes( IConfigurationRequestContext context )
		{
			// The ground agent's settings form a single node.
			return new IConfigurationDomainNode[ 0 ];
		}

		public IEnumerable<CustomDomainCommand> GetCommands( IConfigurationRequestContext context )
		{
			return new CustomDomainCommand[ 0 ];
		}

		public ConfigurationDomain.Capabilities GetCapabilities()
		{
			// These flags make the admin UI request the id, the configuration editor, the status
			// summary and the dashboard from this node.
			return ConfigurationDomain.Capabilities.Id | ConfigurationDomain.Capabilities.Configuration | ConfigurationDomain.Capabilities.StatusSummary | ConfigurationDomain.Capabilities.Dashboard;
		}

		public string GetConfiguration( IConfigurationRequestContext context )
		{
			// Returns the helper's redacted form of the stored settings text.
			return settingsHelper.LoadRedactedText( context );
		}

		public Schema GetConfigurationSchema( IConfigurationRequestContext context )
		{
			return settingsHelper.GetSchema( context );
		}

		public string GetDashboardContent( IConfigurationRequestContext context )
		{
			var res = new StatusDashboard();
			// The client reloads the dashboard every 10 seconds, so the counts below are
			// recomputed each time.
			res.RefreshInterval = 10; // seconds

			// Top info
			res.Contents.Add( new DashboardCustomContent( "<div style=\"margin-top:1em;\"><div style=\"float:right; position: relative;background: url( './img/conf_groundlink.png') no-repeat;width: 128px; height:128px;\"></div>" + this.Escape(Strings.GroundLinkDashboardTopText) + "</div>" ) );

			// Local time
			res.Contents.Add( new DashboardCustomContent( "<table style=\"border:0px;margin:12px 0px;font-size:12px;\"><tbody>" + "<tr><td style=\"padding-right:6px;\">" + this.Escape( Strings.GroundLink_LocalTime ) + "</td><td>" +  this.Escape( DateTime.Now.ToString() ) + "</td></tr></tbody></table>" ) );


			// Connections
			var connectionPara = new DashboardText();
			var connectionSummary = new DomainStatusSummary();

			// Validity is checked against the cached settings, not against whatever the request
			// context holds.
			var isValid = settingsHelper.IsValid( context.Vault, settings );

			// A disabled proxy is reported as Inactive even when its settings are invalid.
			if ( !settings.Enabled )
			{
				connectionPara.Text = Strings.GroundLink_ProxyDisabled;
				connectionSummary.Status = DomainStatus.Inactive;
			}
			else if ( isValid )
			{
				connectionPara.Text = string.Format( Strings.GroundLink_ProxyConnected,
					settings.Channel.VaultGuid,
					settings.Channel.NetworkAddress );
				connectionSummary.Status = DomainStatus.OK;
			}
			else
			{
				connectionPara.Text = Strings.CloudAgent_Error_InvalidConfiguration;
				connectionSummary.Status = DomainStatus.Error;
			}

			var panels = new DashboardContentCollection();
			res.Contents.Add( new DashboardPanel() { InnerContent = panels } );

			panels.Add( new DashboardPanel()
				{
					Title = Strings.GroundLink_ProxyConnectionHeader,
					InnerContent = connectionPara,
					StatusSummary = connectionSummary
				}
			);

			// Connector apps
			var appsPanel = new DashboardContentCollection();
			res.Contents.Add( new DashboardPanel()
				{
					Title = Strings.GroundLink_ProxyConnectorAppsHeader,
					InnerContent = appsPanel
				}
			);

			var incompatiblePanel = new DashboardContentCollection();
			var incompatibleApps = new DashboardPanel()
				{
					Title = Strings.GroundLink_ProxyIncompatibleAppsHeader,
					InnerContent = incompatiblePanel
				};
			incompatiblePanel.Add( new DashboardText( Strings.GroundLinkDashboardErrorIntro ) );

			IEnumerable<ApplicationExtensionInfo> infos = null;
			// If the query throws, an error panel is added to the incompatible section, infos
			// stays null, and the loop below iterates over an empty sequence.
			try
			{
				infos = appContext.ServerAccess.ApplicationExtensions
					.GetApplicationExtensionInfos( typeof( GroundLinkStatusInfo ).FullName );
			}
			catch ( Exception ex )
			{
				var msg = Strings.GroundLink_AppStatusQueryFailed + "\n" + ex.Message;
				incompatiblePanel.Add( new DashboardPanel() 
				{
					InnerContent = new DashboardText( msg ),
					StatusSummary = new DomainStatusSummary()
					{
						Status = DomainStatus.Error
					}
				} );
			}


			// These count only apps that can connect: connected ones versus disconnected ones. The
			// totals later override the connection summary.
			int connected = 0;
			int connectProblems = 0;
			foreach ( var info in infos ?? Enumerable.Empty<CyviRel.Extensibility.Applications.ApplicationExtensionInfo>() )
			{
				var appStatus =
					appContext.ServerAccess.ApplicationExtensions.GetApplicationExtension(
						info.ApplicationInfo.Guid,
						info.ExtensionInfo.ExtensionType,
						info.ExtensionInfo.InstanceId,
						null
					)
					as GroundLinkStatusInfo;
				if ( appStatus != null )
				{
					// Each app that reports a vault name overwrites the connection text, so the
					// last such app in the sequence decides what is shown.
					if ( !string.IsNullOrEmpty( appStatus.VaultName ) )
					{
						connectionPara.Text = string.Format( Strings.GroundLink_ProxyConnected2,
							appStatus.VaultName,
							appStatus.VaultGuid,
							settings.Channel.NetworkAddress
						);
					}

					// For an incompatible app, a license error takes the place of its error list
					// in the message.
					if ( appStatus.HasFlag( GroundLinkStatusFlags.Incompatible ) )
					{
						var errText2 = string.Format( Strings.GroundLink_ConnectorGuid, appStatus.Guid.ToString() ) + "\n";
						if ( appStatus.LicenseError != null  )
						{
							errText2 += string.Format( Strings.GroundLink_LicenceError, appStatus.LicenseError ) + "\n";
						}
						else
						{
							errText2 += string.Join( "\n", appStatus.Errors ) + "\n";
						}
						incompatiblePanel.Add( new DashboardPanel()
						{
							Title = appStatus.Name,
							InnerContent = new DashboardText( errText2 ),
							StatusSummary = new DomainStatusSummary()
							{
								Status = DomainStatus.Error
							}
						} );
					}
					else
					{
						var connectorPara = new DashboardPanel() { Title = appStatus.Name };
						appsPanel.Add( connectorPara );

						var connectionsList = new DashboardList();
						var stagedConf = false;
						var connectionsFrag = new DashboardFragment();

						connectorPara.InnerContent = connectionsFrag;

						// Apps that cannot connect add nothing to either counter.
						if ( appStatus.CanConnect )
						{
							if ( !appStatus.IsConnected )
							{
								connectProblems++;
								var text = new DashboardText();
								connectionsFrag.Add( text );
								text.Text += string.Format( Strings.GroundLink_DisconnectedSince, appStatus.TimeOfDisconnect ) + '\n';
								// DateTime.MinValue means no connect attempt has been recorded, so
								// the line is left out.
								if ( appStatus.TimeOfConnectTry != DateTime.MinValue)
								{
									text.Text += string.Format( Strings.GroundLink_LastConnectAttempt, appStatus.TimeOfConnectTry ) + '\n';
								}
								if ( !string.IsNullOrEmpty( appStatus.LastConnectionError ) )
								{
									text.Text += string.Format( Strings.GroundLink_LastError, appStatus.LastConnectionError ) + '\n';
								}
							}
							else
							{
								connected++;
								var text = new DashboardText();
								text.Text += string.Format( Strings.GroundLink_ConnectedSince, appStatus.TimeOfConnectTry ) + '\n';
								connectionsFrag.Add( text );
							}
						}

						var connections = appStatus.Connections;
						if ( connections != null )
						{
							// Connections are listed by name. Each item's text joins the
							// staged-config message and the disabled note with a newline, and may
							// be empty.
							foreach ( var conn in connections.OrderBy( c => c.Value.Name ) )
							{
								var text = "";
								var item = new DashboardListItem() { Title = conn.Value.Name };
								connectionsList.Items.Add( item );

								if ( conn.Value.HasStagedConfig )
								{
									text += Strings.GroundLink_StagedConfProxyMsg;
									stagedConf = true;
								}
								if ( !conn.Value.CanConnect )
								{
									if ( text.Length > 0 )
									{
										text += "\n";
									}
									text += Strings.GroundLink_ConnectionDisabled;
								}

								item.InnerContent = new DashboardText( text );
							}

							// An empty list is left out, so a connector with no connections shows
							// only its status text.
							if ( connectionsList.Items.Count > 0 )
							{
								connectionsFrag.Add( connectionsList );
							}
						}

						// Precedence runs: staged configuration gives Warning, then connected
						// gives OK, then unable to connect gives Inactive, and otherwise Error. A
						// remote license error then replaces all of these with Warning and its own
						// label.
						connectorPara.StatusSummary = new DomainStatusSummary();
						if ( stagedConf )
						{
							connectorPara.StatusSummary.Status = DomainStatus.Warning;
						}
						else if ( appStatus.IsConnected )
						{
							connectorPara.StatusSummary.Status = DomainStatus.OK;
						}
						else if ( !appStatus.CanConnect )
						{
							connectorPara.StatusSummary.Status = DomainStatus.Inactive;
						}
						else
						{
							connectorPara.StatusSummary.Status = DomainStatus.Error;
						}

						if ( !string.IsNullOrEmpty( appStatus.RemoteLicenseError ) )
						{
							connectorPara.StatusSummary.Status = DomainStatus.Warning;
							connectorPara.StatusSummary.Label = Strings.GroundLink_InvalidLicenseStatus;
							connectorPara.StatusSummary.Description = appStatus.RemoteLicenseError;
						}
					}
				}
			}
			// When no compatible app reported, a warning placeholder panel says there are no
			// repository services.
			if ( appsPanel.Count == 0 )
			{
				appsPanel.Add( new DashboardPanel()
				{
					Title = Strings.GroundLink_NoRepoServices,
					StatusSummary = new DomainStatusSummary()
					{
						Status = DomainStatus.Warning
					}
				} );
			}

			// This overrides the settings-based status. For example, 2 connected and 1
			// disconnected gives Warning, while 0 connected and 3 disconnected gives Error with
			// the offline label.
			if ( connectProblems > 0 )
			{
				if ( connected > 0 )
				{
					connectionSummary.Status = DomainStatus.Warning;
				}
				else
				{
					connectionSummary.Status = DomainStatus.Error;
					connectionSummary.Label = Strings.GroundLink_OfflineStatus;
				}
			}

			// The intro text is always the first entry, so the section is shown only when at least
			// one error panel was added.
			if ( incompatiblePanel.Count > 1 )
			{
				res.Contents.Add( incompatibleApps );
			}

			return res.ToString();
		}

		public string GetDescription( IConfigurationRequestContext context )
		{
			return Strings.GroundLinkTopDescription;
		}

		[SuppressMessage( "Naming", "Jubjubnest_NameMethodsWithPascalCasing", Justification = "Interface method, we can't choose the name." )]
		public string GetID()
		{
			return ServiceId;
		}

		public string GetName( IConfigurationRequestContext context )
		{
			return this.PermanentVault.Name;
		}

		public int GetSortPriority( IConfigurationRequestContext context )
		{
			return 99;
		}

		public DomainStatusSummary GetStatusSummary( IConfigurationRequestContext context )
		{
			var ret = new DomainStatusSummary();
			// Uses the same order as the dashboard: disabled first, then invalid, then enabled.
			if ( !settings.Enabled )
			{
				ret.Status = DomainStatus.Inactive;
				ret.Label = Strings.GroundLink_ProxyStatus_Disabled;
			}
			else if ( !settingsHelper.IsValid( context.Vault, settings ) )
			{
				ret.Status = DomainStatus.Error;
				ret.Label = Strings.GroundLink_ProxyStatus_Error;
			}
			else
			{
				ret.Status = DomainStatus.OK;
				ret.Label = Strings.GroundLink_ProxyStatus_Enabled;
			}
			return ret;
		}

		public void SaveConfiguration( IConfigurationRequestContext context, string configuration, ClientOperations clientOps )
		{
			// The helper stores the text and returns the parsed settings, which become the new
			// cached copy.
			this.settings = this.settingsHelper.SaveRedactedText( context, configuration );

			// The notification runs on a background task that is not awaited, so this method
			// returns before the server reacts.
			this.ForceReinitialization();

			clientOps.UpdateStatus( null );
		}
		public IEnumerable<ValidationFinding> Validate( IConfigurationRequestContext context, string configuration = null )
		{
			// Validates the given configuration text against the vault; a null argument is passed
			// on to the helper unchanged.
			return this.settingsHelper.ValidateSettings( context.Vault, configuration );
		}


		private void ForceReinitialization()
		{
			Task.Run( () =>
			{
				this.appContext.ServerAccess.RepositoryConnectors.NotifyVaultStructureChange();
			} );
		}

		#endregion



		/// <summary>
		/// Unlike the dashboard, this method does not catch query failures; exceptions reach the
		/// caller of ExecuteExtensionMethod.
		/// </summary>
		public string GetApplicationStatuses()
		{
			List<GroundLinkStatusInfo> list = new List<GroundLinkStatusInfo>();
			var infos = this.appContext.ServerAccess.ApplicationExtensions
				.GetApplicationExtensionInfos( typeof( GroundLinkStatusInfo ).FullName );
			if ( infos != null )
			{
				foreach ( var info in infos )
				{
					var appStatus =
						appContext.ServerAccess.ApplicationExtensions.GetApplicationExtension(
							info.ApplicationInfo.Guid,
							info.ExtensionInfo.ExtensionType,
							info.ExtensionInfo.InstanceId,
							null
						)
						as GroundLinkStatusInfo;
					if ( appStatus != null )
					{
						list.Add( appStatus );
					}
				}
			}
			// Produces a JSON array, which is "[]" when no extension was found or none was a
			// GroundLinkStatusInfo.
			return JsonConvert.SerializeObject( list );
		}
	}
}
