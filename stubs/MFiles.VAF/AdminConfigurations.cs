// Stand-in for MFiles.VAF.Configuration.AdminConfigurations/Domain: configuration domain nodes and the manager that
// answers the admin tool's requests (GetDomain, GetConfiguration, SaveConfiguration, Validate, ...) by calling them.
using System;
using System.Collections.Generic;
using System.Linq;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.Interfaces.Domain;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration.AdminConfigurations
{
	/// <summary>The commands every domain answers.</summary>
	public enum BuiltInDomainCommand
	{
		GetDomain,
		GetConfiguration,
		SetConfiguration,
		SaveConfiguration,
		GetSettingsSchema,
		Validate,
		ValidateConfiguration,
		GetDashboard,
		GetStatusSummary,
		GetCommands
	}

	public interface IConfigurationRequestContext
	{
		Vault Vault { get; }
		int CurrentUserID { get; }
		SessionInfo CurrentUserSessionInfo { get; }
	}

	/// <summary>A request context with settable vault and user.</summary>
	public class DefaultConfigurationRequestContextEx : IConfigurationRequestContext
	{
		public Vault Vault { get; set; }
		public int CurrentUserID { get; set; }
		public virtual SessionInfo CurrentUserSessionInfo => null;
	}

	/// <summary>What the admin tool is asked to do after a command: the directives of the response.</summary>
	public class ClientOperations
	{
		public List<ClientDirective> Directives { get; private set; } = new List<ClientDirective>();

		/// <summary>The node the command runs on.</summary>
		public DomainNodeLocation DefaultNodeLocation { get; set; }

		public void ShowMessage( string message ) { this.Directives.Add( new ClientDirective.ShowMessage { Message = message } ); }
		public void RefreshDashboard() { this.Directives.Add( new ClientDirective.RefreshDashboard() ); }
		public void UpdateCommands() { this.Directives.Add( new ClientDirective.UpdateCommands() ); }
		public void UpdateDomain( DomainNodeLocation location ) { this.Directives.Add( new ClientDirective.UpdateDomain { Node = Reference( location ) } ); }
		public void RemoveNode( DomainNodeLocation location = null ) { this.Directives.Add( new ClientDirective.RemoveNode { Node = Reference( location ) } ); }
		public void UpdateStatus( DomainNodeLocation location = null ) { this.Directives.Add( new ClientDirective.UpdateStatus { Node = Reference( location ) } ); }

		public void UpdateDashboard( DomainNodeLocation location = null, string content = null,
			ClientDirective.DashboardUpdateMode mode = ClientDirective.DashboardUpdateMode.Refresh )
		{
			this.Directives.Add( new ClientDirective.UpdateDashboard { Node = Reference( location ), Content = content, Mode = mode } );
		}

		private string Reference( DomainNodeLocation location )
		{
			return ( location ?? this.DefaultNodeLocation )?.Node?.GetID();
		}
	}

	/// <summary>A command a domain offers besides the built-in ones; the manager runs Execute when it is called.</summary>
	public class CustomDomainCommand : ConfigurationDomainCommand
	{
		[JsonIgnore]
		public Action<IConfigurationRequestContext, ClientOperations> Execute { get; set; }
	}

	/// <summary>One node of the configuration tree of the admin tool.</summary>
	public interface IConfigurationDomainNode
	{
		ConfigurationDomain.Capabilities GetCapabilities();
		string GetID();
		string GetName( IConfigurationRequestContext context );
		string GetDescription( IConfigurationRequestContext context );
		int GetSortPriority( IConfigurationRequestContext context );
		IEnumerable<IConfigurationDomainNode> GetSubDomainNodes( IConfigurationRequestContext context );
		string GetDashboardContent( IConfigurationRequestContext context );
		string GetConfiguration( IConfigurationRequestContext context );
		JsonEditor.Schema GetConfigurationSchema( IConfigurationRequestContext context );
		void SaveConfiguration( IConfigurationRequestContext context, string configuration, ClientOperations clientOps );
		IEnumerable<ValidationFinding> Validate( IConfigurationRequestContext context, string configuration = null );
		DomainStatusSummary GetStatusSummary( IConfigurationRequestContext context );
		IEnumerable<CustomDomainCommand> GetCommands( IConfigurationRequestContext context );
	}

	/// <summary>A node and where it hangs in the tree.</summary>
	public class DomainNodeLocation
	{
		public IConfigurationDomainNode Node { get; private set; }
		public DomainNodeLocation Parent { get; private set; }

		public DomainNodeLocation( IConfigurationDomainNode node, DomainNodeLocation parent )
		{
			this.Node = node;
			this.Parent = parent;
		}

		public DomainNodeLocation CreateSubNodeLocation( IConfigurationDomainNode node )
		{
			return new DomainNodeLocation( node, this );
		}
	}

	public class DomainNodeNotFoundException : Exception
	{
		public DomainNodeNotFoundException( string reference ) : base( "Configuration domain not found: " + reference ) { }
	}

	/// <summary>Finds the node that a request names and runs the request's command on it.</summary>
	public abstract class AdminConfigurationManagerBase : IDisposable
	{
		public Vault Vault { get; private set; }
		public string RegistrationNamespace { get; private set; }
		public List<IConfigurationDomainNode> RootNodes { get; private set; } = new List<IConfigurationDomainNode>();
		public IEnumerable<IConfigurationDomainNode> RegisteredRootNodes => this.RootNodes;

		protected AdminConfigurationManagerBase( Vault vault, string registrationNamespace )
		{
			this.Vault = vault;
			this.RegistrationNamespace = registrationNamespace;
		}

		public void AddRootNode( IConfigurationDomainNode node )
		{
			this.RootNodes.Add( node );
		}

		/// <summary>Unregisters the root nodes.</summary>
		public virtual void Dispose()
		{
			this.RootNodes.Clear();
		}

		/// <summary>The reference by which the admin tool names a node.</summary>
		public abstract string GetNodeReference( DomainNodeLocation nodeLocation );

		public abstract DomainNodeLocation ResolveNodeReference( IConfigurationRequestContext context, string reference );

		/// <summary>Where the admin tool reads (and writes) the result of a built-in command on a node.</summary>
		public virtual SourceDefinition CreateSourceDefinition( DomainNodeLocation nodeLocation, BuiltInDomainCommand command, params string[] argNames )
		{
			var input = argNames.ToDictionary( a => a, a => (object)null );
			input[ "domainPath" ] = this.GetNodeReference( nodeLocation );
			return new SourceDefinition( new ExtendedVaultExtensionMethodSource { Read = this.Call( command.ToString(), input ) } );
		}

		/// <summary>Where the admin tool reads and writes the configuration of a node.</summary>
		public virtual SourceDefinition CreateReadWriteConfigurationSourceDefinition( DomainNodeLocation nodeLocation )
		{
			var definition = this.CreateSourceDefinition( nodeLocation, BuiltInDomainCommand.GetConfiguration );
			( (ExtendedVaultExtensionMethodSource)definition.Source ).Write = this.Call( BuiltInDomainCommand.SetConfiguration.ToString(),
				new Dictionary<string, object> { { "text", null }, { "domainPath", this.GetNodeReference( nodeLocation ) } } );
			return definition;
		}

		/// <summary>How the admin tool calls a custom command of a node.</summary>
		public virtual MethodSourceDefinition CreateCommandMethodSource( DomainNodeLocation nodeLocation, string commandId )
		{
			return new MethodSourceDefinition( new ExtendedVaultExtensionMethodSource
			{
				Read = this.Call( commandId, new Dictionary<string, object> { { "domainPath", this.GetNodeReference( nodeLocation ) } } )
			} );
		}

		private ExtendedVaultExtensionMethodCall Call( string method, Dictionary<string, object> input )
		{
			return new ExtendedVaultExtensionMethodCall { Method = method, Input = input };
		}

		/// <summary>Saves a node's configuration and returns what the admin tool is to do next.</summary>
		public virtual ConfigurationDomainCommandResponse SaveConfiguration( IConfigurationRequestContext context, DomainNodeLocation nodeLocation, string configuration )
		{
			var clientOps = new ClientOperations { DefaultNodeLocation = nodeLocation };
			nodeLocation.Node.SaveConfiguration( context, configuration, clientOps );
			var response = new ConfigurationDomainCommandResponse();
			response.Directives.AddRange( clientOps.Directives );
			return response;
		}

		/// <summary>Runs a command on the node named by the reference and returns its answer as text.</summary>
		public virtual string ProcessRequest( IConfigurationRequestContext context, string reference, string command, params string[] parameters )
		{
			parameters = parameters ?? new string[ 0 ];
			var location = this.ResolveNodeReference( context, reference );
			var node = location.Node;
			BuiltInDomainCommand builtIn;
			if( !Enum.TryParse( command, out builtIn ) )
			{
				var custom = ( node.GetCommands( context ) ?? new CustomDomainCommand[ 0 ] ).FirstOrDefault( c => c.ID == command );
				if( custom == null || custom.Execute == null )
					throw new InvalidOperationException( "Unknown configuration command: " + command );
				var ops = new ClientOperations { DefaultNodeLocation = location };
				custom.Execute( context, ops );
				var response = new ConfigurationDomainCommandResponse();
				response.Directives.AddRange( ops.Directives );
				return JsonConvert.SerializeObject( response );
			}
			switch( builtIn )
			{
				case BuiltInDomainCommand.GetDomain:
					return this.GetDomain( context, location ).ToString( Formatting.None );
				case BuiltInDomainCommand.GetConfiguration:
					return node.GetConfiguration( context );
				case BuiltInDomainCommand.GetSettingsSchema:
					return node.GetConfigurationSchema( context )?.ToString();
				case BuiltInDomainCommand.SetConfiguration:
				case BuiltInDomainCommand.SaveConfiguration:
					return JsonConvert.SerializeObject( this.SaveConfiguration( context, location, parameters.FirstOrDefault() ?? "{}" ) );
				case BuiltInDomainCommand.Validate:
				case BuiltInDomainCommand.ValidateConfiguration:
					return JsonConvert.SerializeObject( node.Validate( context, parameters.FirstOrDefault() ) );
				case BuiltInDomainCommand.GetDashboard:
					return node.GetDashboardContent( context );
				case BuiltInDomainCommand.GetStatusSummary:
					return JsonConvert.SerializeObject( node.GetStatusSummary( context ) );
				case BuiltInDomainCommand.GetCommands:
					return JsonConvert.SerializeObject( node.GetCommands( context ) ?? new CustomDomainCommand[ 0 ] );
			}
			throw new InvalidOperationException( "Unknown configuration command: " + command );
		}

		/// <summary>The node's description for the admin tool: names, capabilities, sub-domains, commands, sources and schema.</summary>
		protected virtual JObject GetDomain( IConfigurationRequestContext context, DomainNodeLocation location )
		{
			var node = location.Node;
			var capabilities = node.GetCapabilities();
			var commands = ( node.GetCommands( context ) ?? new CustomDomainCommand[ 0 ] ).ToList();
			foreach( var command in commands.Where( c => c.ExtensionMethod == null ) )
				command.ExtensionMethod = this.CreateCommandMethodSource( location, command.ID );
			return new JObject
			{
				[ "id" ] = node.GetID(),
				[ "reference" ] = this.GetNodeReference( location ),
				[ "name" ] = node.GetName( context ),
				[ "description" ] = node.GetDescription( context ),
				[ "sortPriority" ] = node.GetSortPriority( context ),
				[ "capabilities" ] = new JArray( Enum.GetNames( typeof( ConfigurationDomain.Capabilities ) )
					.Where( n => { var c = (ConfigurationDomain.Capabilities)Enum.Parse( typeof( ConfigurationDomain.Capabilities ), n ); return c != 0 && capabilities.HasFlag( c ); } ) ),
				[ "subDomains" ] = new JArray( ( node.IsCapable( ConfigurationDomain.Capabilities.SUBNODES ) ? node.GetSubDomainNodes( context ) : null )?.Select( n => n.GetID() ) ?? Enumerable.Empty<string>() ),
				[ "commands" ] = JArray.FromObject( commands ),
				[ "configurationSource" ] = JObject.FromObject( this.CreateReadWriteConfigurationSourceDefinition( location ) ),
				[ "schema" ] = capabilities.HasFlag( ConfigurationDomain.Capabilities.StructuredGui ) ? node.GetConfigurationSchema( context )?.Json : null
			};
		}
	}

	/// <summary>The manager behind a vault extension method: nodes are named by their ID path ("a.b" or "a/b").</summary>
	public class ExtensionMethodAdminConfigurationManager : AdminConfigurationManagerBase
	{
		public string ExtensionMethod { get; private set; }

		public ExtensionMethodAdminConfigurationManager( Vault vault, object configurationStorage, string registrationNamespace, string extensionMethod )
			: base( vault, registrationNamespace )
		{
			this.ExtensionMethod = extensionMethod;
		}

		public override string GetNodeReference( DomainNodeLocation nodeLocation )
		{
			var reference = nodeLocation.Node.GetID();
			for( var parent = nodeLocation.Parent; parent != null; parent = parent.Parent )
				reference = parent.Node.GetID() + "." + reference;
			return reference;
		}

		public override DomainNodeLocation ResolveNodeReference( IConfigurationRequestContext context, string reference )
		{
			DomainNodeLocation found = null;
			IEnumerable<IConfigurationDomainNode> level = this.RootNodes;
			foreach( var id in ( reference ?? "" ).Split( '.', '/' ) )
			{
				var node = level.FirstOrDefault( n => n.GetID() == id );
				if( node == null )
					throw new DomainNodeNotFoundException( reference );
				found = new DomainNodeLocation( node, found );
				level = node.GetSubDomainNodes( context ) ?? new IConfigurationDomainNode[ 0 ];
			}
			return found;
		}
	}
}
