/*
 * Shows one remote vault as a node in the configuration admin tree, with a status dashboard and a
 * menu of commands for the services that vault exposes through the cloud agent. The list of remote
 * services is fetched through the agent operations object and cached on the node. Both the command
 * list and the dashboard listing read that cached list, and each builds a command for a service
 * from that service's remote GUID. The dashboard links therefore carry the same command IDs that
 * the node registers as commands. The forget command refetches the list and removes the node once
 * no services remain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using CyviRel.ExternalConnectorHost.GroundLink.Configuration;
using CyviRel.ExternalConnectorHost.UIDashboards;
using CyviRel.GroundLink;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.Domain.Dashboards;
using static MFiles.VAF.Configuration.Domain.ClientDirective;
using MFiles.VAF.Configuration.Interfaces.Domain;
using MFiles.VAF.Configuration.JsonEditor;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	/// <summary>
	/// Represents a Configuration Admin node for a remote vault.
	/// </summary>
	public class RemoteVaultConfigurationNode
		: IServiceInstanceConfigurationDomainNode
	{
		/// <summary>
		/// Gets the remote vault info.
		/// </summary>
		public RemoteVaultInfo VaultInfo { get; private set; }

		/// <summary>
		/// Every status lookup and remote action goes through this object, and its DebugMode flag
		/// decides whether the debug commands are offered.
		/// </summary>
		private readonly ICloudAgentOperations cloudAgentOps;
		/// <summary>
		/// Cached result of the last status fetch; it stays null until the first GetServices call
		/// and is replaced only on a refresh or while still null.
		/// </summary>
		private List<RemoteServiceStatusInfo> services;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="vaultInfo">Remote vault info.</param>
		public RemoteVaultConfigurationNode( string serviceId, RemoteVaultInfo vaultInfo, ICloudAgentOperations cloudAgentOps )
		{
			// ServiceId and the vault GUID (InstanceId) together identify this node instance.
			ServiceId = serviceId;
			VaultInfo = vaultInfo;
			this.cloudAgentOps = cloudAgentOps;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets services.
		/// </summary>
		/// <param name="refresh">Whether to refresh.</param>
		public List<RemoteServiceStatusInfo> GetServices( bool refresh = false )
		{
			// Fetches from the agent when the caller asks for a refresh or nothing has been loaded
			// yet; otherwise the earlier snapshot is reused, so connection states can be stale
			// until something passes refresh as true.
			if( refresh || services == null )
				services = cloudAgentOps.GetStatusInfoForRemoteServices( VaultInfo.Guid ).ToList();

			// Returns the cached list instance itself, so every caller sees the same snapshot.
			return services;
		}


		#region IServiceInstanceConfigurationDomainNode
		/// <inheritdoc/>
		public string ServiceId { get; private set; }
		/// <inheritdoc/>
		public string InstanceId => VaultInfo.Guid.ToString( "D" );
		#endregion

		#region IConfigurationDomainNode
		/// <inheritdoc/>
		public ConfigurationDomain.Capabilities GetCapabilities()
		{
			// Menu view, decorated dashboard content and custom commands are advertised; the
			// methods that throw NotImplementedException belong to capabilities not listed here.
			return ConfigurationDomain.Capabilities.MenuView |
				ConfigurationDomain.Capabilities.DecoratedContent |
				ConfigurationDomain.Capabilities.Commands;
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public IEnumerable<CustomDomainCommand> GetCommands( IConfigurationRequestContext context )
		{
			// Commands are rebuilt on each call from the current cached service list, with Refresh
			// first and then each service's commands in list order.
			var commands = new List<CustomDomainCommand>();

			commands.Add( GetRefreshCommand() );

			foreach( var service in GetServices() )
			{
				commands.Add( GetShowRemoteServicePropertiesCommand( service ) );
				// Same condition the dashboard listing uses before it adds a forget link, so every
				// forget link points to a command registered here.
				if( service.IsForgettable )
					commands.Add( GetForgetServiceCommand( service ) );

				// In debug mode, we provide some additional commands for zombifying and killing services.
				if( cloudAgentOps.DebugMode && service.IsConnected )
				{
					// The three debug commands are added only when debug mode is on and the
					// service is currently connected; a disconnected service gets only its
					// properties command and, if forgettable, its forget command.
					commands.Add( GetZombifyServiceCommand( service ) );
					commands.Add( GetKillServiceConnectionCommand( service ) );
					commands.Add( GetFloodServiceCallCommand( service ) );
				}
			}

			return commands;
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public string GetConfiguration( IConfigurationRequestContext context )
		{
			throw new NotImplementedException();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public Schema GetConfigurationSchema( IConfigurationRequestContext context )
		{
			throw new NotImplementedException();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public string GetDashboardContent( IConfigurationRequestContext context )
		{
			// The dashboard re-requests itself every 10 units of RefreshInterval by running the
			// command whose ID is given as UpdateCommand, which is the Refresh command.
			var dash = new StatusDashboard();
			dash.RefreshInterval = 10;
			dash.UpdateCommand = GetRefreshCommand().ID;

			// Inline CSS that floats the proxy icon, scaled to 100 by 100 pixels, to the right of
			// the header block.
			string iconStyles = "float: right;position: relative;background: url( './img/conf_groundlinkproxy.png' ) no-repeat;background-size: 100px;width: 100px;height: 100px;";

			// Header block with the vault name and GUID; every inserted value is escaped so a
			// vault name containing characters such as < or & cannot break the markup. The GUID
			// uses the braced "B" format in upper case, for example
			// {0F8FAD5B-D9CB-469F-A165-70867728950E}.
			dash.Contents.Add( new DashboardCustomContent(
				$@"<div style=""margin-top:1em;""><div style=""{ iconStyles }"" ></div><div style=""font-size:16px;font-weight:500;color:#333;"">{ Escape( Strings.GroundLink_RemoteVault_Header ) }</div><table style=""border:0px;color:#333;margin:12px 0px;font-size:12px;""><tbody><tr><td style=""padding-right:6px;"">{ Escape( Strings.GroundLink_RemoteVault_VaultName ) }</td><td>{ Escape( VaultInfo.Name ) }</td></tr><tr><td style=""padding-right:6px;"">{ Escape( Strings.GroundLink_RemoteVault_VaultGuid ) }</td><td>{ Escape( VaultInfo.Guid.ToString( "B" ).ToUpper() ) }</td></tr></tbody></table></div>" ) );
			// The per-service listing follows the header and is built from the cached service
			// list.
			dash.Contents.Add( GetRemoteVaultServiceListing() );

			return dash.ToString();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public string GetDescription( IConfigurationRequestContext context )
		{
			return Strings.GroundLink_RemoteVault_Description;
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		[SuppressMessage( "Naming", "Jubjubnest_NameMethodsWithPascalCasing", Justification = "Interface method, we can't choose the name." )]
		public string GetID()
		{
			// Uses the "D" format (hyphenated, no braces), the same string InstanceId returns, so
			// the node ID and instance ID always match.
			return VaultInfo.Guid.ToString( "D" );
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public string GetName( IConfigurationRequestContext context )
		{
			return VaultInfo.Name;
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public int GetSortPriority( IConfigurationRequestContext context )
		{
			// Every remote vault node has the same priority, 0.
			return 0;
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public DomainStatusSummary GetStatusSummary( IConfigurationRequestContext context )
		{
			throw new NotImplementedException();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public IEnumerable<IConfigurationDomainNode> GetSubDomainNodes( IConfigurationRequestContext context )
		{
			throw new NotImplementedException();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public void SaveConfiguration( IConfigurationRequestContext context, string configuration, ClientOperations clientOps )
		{
			throw new NotImplementedException();
		}
		//------------------------------------------------------------------------------------
		/// <inheritdoc/>
		public IEnumerable<ValidationFinding> Validate( IConfigurationRequestContext context, string configuration = null )
		{
			throw new NotImplementedException();
		}
		#endregion IConfigurationDomainNode

		#region Configuration node commands
		/// <summary>
		/// Gets the refresh command.
		/// </summary>
		public CustomDomainCommand GetRefreshCommand()
		{
			// Refresh only asks the client to reload the dashboard and the command list; it does
			// not pass refresh to GetServices, so the cached service list is reused.
			return new CustomDomainCommand
			{
				ID = "Refresh",
				Execute = ( c, op ) => 
				{
					op.UpdateDashboard();
					op.UpdateCommands();
				}
			};
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the forget service command for the given service status.
		/// </summary>
		/// <param name="service">Service to forget.</param>
		public CustomDomainCommand GetForgetServiceCommand( RemoteServiceStatusInfo service )
		{
			// Embedding the remote GUID in the ID keeps each service's forget command distinct and
			// lets dashboard links refer to it.
			var result = new CustomDomainCommand
			{
				ID = $"ForgetService_{ service.RemoteGuid }",
				DisplayName = Strings.GroundLink_ForgetService_Label,
				Execute = ( c, op ) =>
				{
					// After forgetting, the list is refetched with refresh set to true; if it is
					// empty the whole vault node is removed, otherwise the commands and dashboard
					// are reloaded to drop the forgotten service.
					cloudAgentOps.ForgetService( service.RemoteGuid );

					// Remove the vault node if it's the last one.
					if( GetServices( true ).Count < 1 )
						op.RemoveNode();
					else
					{
						op.UpdateCommands();
						op.UpdateDashboard();
					}
				}
			};

			// A confirmation is required only when the service still has connections, and the
			// count is formatted into the warning; for example, three connections give a warning
			// built with the number 3.
			if( service.Connections.Count > 0 )
				result.ConfirmMessage = string.Format( Strings.GroundLink_ForgetService_Warning, service.Connections.Count );

			return result;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets the command for showing a remote service's properties.
		/// </summary>
		/// <param name="service">Service whose properties are shown.</param>
		public CustomDomainCommand GetShowRemoteServicePropertiesCommand( RemoteServiceStatusInfo service )
		{
			return new CustomDomainCommand
			{
				ID = $"RemoteServiceProperties_{ service.RemoteGuid }",
				DisplayName = Strings.GroundLink_RemoteVault_PropertiesLinkLabel,
				Execute = ( c, op ) => 
				{
					// Fixed-size 500 by 300 table that is not resizable, later shown as a modal
					// dashboard.
					var content = new PropertiesTable
					{
						Title = Strings.RemoteServiceProperties_Caption,
						Width = 500,
						Height = 300,
						Resizable = false
					};

					// Missing text values become empty strings so each row is still shown with a
					// blank value.
					content.Properties[ Strings.RemoteServiceProperties_ApplicationName ] = service.ApplicationName ?? "";
					content.Properties[ Strings.RemoteServiceProperties_Version ] = service.Version ?? "";
					content.Properties[ Strings.RemoteServiceProperties_Publisher ] = service.Publisher ?? "";
					content.Properties[ Strings.RemoteServiceProperties_Description ] = service.Description ?? "";
					content.Properties[ Strings.RemoteServiceProperties_ServiceName ] = service.Name ?? "";
					// Both GUIDs use the braced "B" format, which matches the style of the
					// header's vault GUID apart from letter case.
					content.Properties[ Strings.RemoteServiceProperties_ServiceGuid ] = service.Guid.ToString( "B" );
					content.Properties[ Strings.RemoteServiceProperties_RemoteGuid ] = service.RemoteGuid.ToString( "B" );

					// The table's HTML is pushed as a client directive, so the modal opens in the
					// admin UI once the command returns.
					op.Directives.Add( new ShowModalDashboard
					{
						Content = content.GetHtml()
					} );
				}
			};
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets a command for zombifying the connection to a service on the remote agent.
		/// </summary>
		/// <param name="service">Service that will become a zombie.</param>
		public CustomDomainCommand GetZombifyServiceCommand( RemoteServiceStatusInfo service )
		{
			return new CustomDomainCommand
			{
				ID = $"ZombieService_{ service.RemoteGuid }",
				DisplayName = $"Debug: Zombify ({ service.Name })",
				Execute = ( c, op ) =>
				{
					// After the agent changes the connection, the dashboard and command list are
					// refreshed; the command list changes if the service is no longer connected,
					// because debug commands require IsConnected.
					cloudAgentOps.ZombifyService( service.RemoteGuid );
					op.RefreshDashboard();
					op.UpdateCommands();
				},
				Locations = new List<ICommandLocation> { new DomainMenuCommandLocation( 9, null, true, false ) }
			};
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets a command for killing connection to a service on the remote agent.
		/// </summary>
		/// <param name="service">Service to kill.</param>
		public CustomDomainCommand GetKillServiceConnectionCommand( RemoteServiceStatusInfo service )
		{
			return new CustomDomainCommand
			{
				ID = $"KillServiceConnection_{ service.RemoteGuid }",
				DisplayName = $"Debug: Disconnect ({ service.Name })",
				Execute = ( c, op ) =>
				{
					// Same refresh order as zombify; once disconnected, the service's debug
					// commands disappear from the rebuilt command list.
					cloudAgentOps.KillServiceConnection( service.RemoteGuid );
					op.RefreshDashboard();
					op.UpdateCommands();
				},
				Locations = new List<ICommandLocation> { new DomainMenuCommandLocation( 8, null, false, false ) }
			};
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Gets a command for flooding the connection to a service on the remote agent.
		/// </summary>
		/// <param name="service">Service to flood.</param>
		public CustomDomainCommand GetFloodServiceCallCommand( RemoteServiceStatusInfo service )
		{
			return new CustomDomainCommand
			{
				ID = $"FloodServiceCall_{ service.RemoteGuid }",
				DisplayName = $"Debug: Flood ({ service.Name })",
				Execute = ( c, op ) =>
				{
					// Wall-clock time is taken before and after the flood call, and the elapsed
					// TimeSpan is reported to the user in a message.
					var start = DateTime.Now;
					cloudAgentOps.FloodServiceConnection( service.RemoteGuid );
					var duration = DateTime.Now - start;
					op.ShowMessage( $"Finished flooding service. Duration: {duration}." );
				},
				Locations = new List<ICommandLocation> { new DomainMenuCommandLocation( 7, null, false, false ) }
			};
		}
		#endregion Configuration node commands

		#region Configuration Dashboard logic
		/// <summary>
		/// Gets the remote vault service listing.
		/// </summary>
		public DashboardList GetRemoteVaultServiceListing()
		{
			// Builds one list item per cached service, in the same order GetCommands uses.
			var result = new DashboardList();

			result.Title = Strings.GroundLink_RemoteVault_ServicesHeader;

			foreach( var service in GetServices() )
			{
				var listItem = new DashboardListItem();
				result.Items.Add( listItem );
				listItem.Title = service.Name;
				listItem.StatusSummary = new DomainStatusSummary();
				// A disconnected service shows as Fail and a connected one as Pass; there is no
				// intermediate status.
				if( service.IsConnected == false )
				{
					listItem.StatusSummary.Label = Strings.GroundLink_Status_Disconnected;
					listItem.StatusSummary.Status = DomainStatus.Fail;
				}
				else
				{
					listItem.StatusSummary.Label = Strings.GroundLink_Status_Connected;
					listItem.StatusSummary.Status = DomainStatus.Pass;
				}

				// State commands.
				var propertiesCommand = GetShowRemoteServicePropertiesCommand( service );
				// The link stores only the command ID and title; the ID matches the properties
				// command that GetCommands registers for the same service.
				listItem.Commands.Add( new DashboardDomainCommand()
				{
					DomainCommandID = propertiesCommand.ID,
					Style = DashboardCommandStyle.Link,
					Title = propertiesCommand.DisplayName
				} );
				// The forget link is added under the same IsForgettable condition that GetCommands
				// uses.
				if( service.IsForgettable )
				{
					var forgetCommand = GetForgetServiceCommand( service );
					listItem.Commands.Add( new DashboardDomainCommand()
					{
						DomainCommandID = forgetCommand.ID,
						Style = DashboardCommandStyle.Link,
						Title = forgetCommand.DisplayName
					} );
				}

				// Status message.
				listItem.InnerContent = new DashboardCustomContent(
					Escape( string.Format( Strings.GroundLink_RemoteVault_ServiceConnectionsCount, service.Connections.Count ) ) );
			}

			// Returned list is added by GetDashboardContent after the header block.
			return result;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Escapes custom content.
		/// </summary>
		/// <remarks>We do this so often that consolidating it wouldn't hurt.</remarks>
		private string Escape( string content )
		{
			// SecurityElement.Escape replaces <, >, &, " and ' with XML entities, which makes the
			// text suitable for the HTML fragments built above.
			return SecurityElement.Escape( content );
		}
		#endregion
	}
}
