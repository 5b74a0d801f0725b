// Stand-in for MFiles.VAF.Configuration.AdminConfigurations/Domain: configuration domain nodes and the manager that
// answers the admin tool's requests (GetDomain, GetConfiguration, SaveConfiguration, Validate, ...) by calling them.
using System;
using System.Collections.Generic;
using System.Linq;
using MFiles.VAF.Configuration.Domain;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration.AdminConfigurations
{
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

	/// <summary>What the admin tool is asked to do after a save.</summary>
	public class ClientOperations
	{
		public List<string> Directives { get; private set; } = new List<string>();
	}

	/// <summary>A command a domain offers besides the standard ones.</summary>
	public class CustomDomainCommand
	{
		public string ID { get; set; }
		public string DisplayName { get; set; }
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
	}

	public class DomainNodeNotFoundException : Exception
	{
		public DomainNodeNotFoundException( string reference ) : base( "Configuration domain not found: " + reference ) { }
	}

	/// <summary>Finds the node that a request names and runs the request's command on it.</summary>
	public abstract class AdminConfigurationManagerBase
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

		/// <summary>The reference by which the admin tool names a node.</summary>
		public abstract string GetNodeReference( DomainNodeLocation nodeLocation );

		public abstract DomainNodeLocation ResolveNodeReference( IConfigurationRequestContext context, string reference );

		/// <summary>Runs a command on the node named by the reference and returns its answer as text.</summary>
		public virtual string ProcessRequest( IConfigurationRequestContext context, string reference, string command, string[] parameters )
		{
			parameters = parameters ?? new string[ 0 ];
			var node = this.ResolveNodeReference( context, reference ).Node;
			switch( command )
			{
				case "GetDomain":
					return this.GetDomain( context, node ).ToString( Formatting.None );
				case "GetConfiguration":
					return node.GetConfiguration( context );
				case "SaveConfiguration":
					var clientOps = new ClientOperations();
					node.SaveConfiguration( context, parameters.FirstOrDefault() ?? "{}", clientOps );
					return JsonConvert.SerializeObject( clientOps );
				case "Validate":
					return JsonConvert.SerializeObject( node.Validate( context, parameters.FirstOrDefault() ), new Newtonsoft.Json.Converters.StringEnumConverter() );
				case "GetDashboard":
					return node.GetDashboardContent( context );
				case "GetStatus":
					return JsonConvert.SerializeObject( node.GetStatusSummary( context ) );
			}
			throw new InvalidOperationException( "Unknown configuration command: " + command );
		}

		/// <summary>The node's description for the admin tool: names, capabilities, sub-domains and schema.</summary>
		protected virtual JObject GetDomain( IConfigurationRequestContext context, IConfigurationDomainNode node )
		{
			var capabilities = node.GetCapabilities();
			return new JObject
			{
				[ "id" ] = node.GetID(),
				[ "name" ] = node.GetName( context ),
				[ "description" ] = node.GetDescription( context ),
				[ "sortPriority" ] = node.GetSortPriority( context ),
				[ "capabilities" ] = new JArray( Enum.GetValues( typeof( ConfigurationDomain.Capabilities ) ).Cast<ConfigurationDomain.Capabilities>()
					.Where( c => c != 0 && capabilities.HasFlag( c ) ).Select( c => c.ToString() ) ),
				[ "subDomains" ] = new JArray( ( node.GetSubDomainNodes( context ) ?? new IConfigurationDomainNode[ 0 ] ).Select( n => n.GetID() ) ),
				[ "commands" ] = JArray.FromObject( node.GetCommands( context ) ?? new CustomDomainCommand[ 0 ] ),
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

namespace MFiles.VAF.Configuration.Domain
{
	public class ConfigurationDomain
	{
		[Flags]
		public enum Capabilities
		{
			None = 0,
			StructuredGui = 1,
			TextEditor = 2,
			TextValidation = 4,
			BinaryDownload = 8
		}
	}

	/// <summary>A short status of a domain for the admin tool.</summary>
	public class DomainStatusSummary
	{
		public string Label { get; set; }
		public string Description { get; set; }
	}
}
