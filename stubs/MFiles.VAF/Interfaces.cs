// Stand-in for MFiles.VAF.Configuration.Interfaces.Domain: commands of configuration domains and the sources (vault
// extension method calls) through which the admin tool reads, writes and runs them.
using System.Collections.Generic;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MFiles.VAF.Configuration.Interfaces.Domain
{
	/// <summary>A call of a vault extension method with its input.</summary>
	public class ExtendedVaultExtensionMethodCall
	{
		public string ApplicationGuid { get; set; } = "";
		public string Service { get; set; } = "";
		public string Instance { get; set; } = "";
		public string Method { get; set; } = "";
		public Dictionary<string, object> Input { get; set; }
	}

	public interface IMethodSource { }

	/// <summary>Reads (and writes) through vault extension method calls.</summary>
	public class ExtendedVaultExtensionMethodSource : IMethodSource
	{
		public ExtendedVaultExtensionMethodCall Read { get; set; }
		public ExtendedVaultExtensionMethodCall Write { get; set; }
	}

	/// <summary>Where the admin tool gets data.</summary>
	public class SourceDefinition
	{
		public object Source { get; private set; }

		public SourceDefinition( object source )
		{
			this.Source = source;
		}
	}

	/// <summary>Where the admin tool runs a command.</summary>
	public class MethodSourceDefinition : SourceDefinition
	{
		public MethodSourceDefinition( IMethodSource source ) : base( source ) { }
	}

	/// <summary>Where a command appears in the admin tool.</summary>
	public interface ICommandLocation { }

	public class DomainMenuCommandLocation : ICommandLocation
	{
		public int Priority { get; private set; }
		public string Icon { get; private set; }
		public bool Separator { get; private set; }
		public bool Hidden { get; private set; }

		public DomainMenuCommandLocation( int priority, string icon, bool separator, bool hidden )
		{
			this.Priority = priority;
			this.Icon = icon;
			this.Separator = separator;
			this.Hidden = hidden;
		}
	}

	public class ConfigurationMenuCommandLocation : DomainMenuCommandLocation
	{
		public ConfigurationMenuCommandLocation( int priority, string icon, bool separator, bool hidden ) : base( priority, icon, separator, hidden ) { }
	}

	public class ButtonBarCommandLocation : ICommandLocation { }

	public interface IConfigurationDomainCommand
	{
		string ID { get; }
		string DisplayName { get; }
		MethodSourceDefinition ExtensionMethod { get; }
	}

	/// <summary>A command of a domain, as the admin tool shows and calls it.</summary>
	public class ConfigurationDomainCommand : IConfigurationDomainCommand
	{
		public string ID { get; set; }
		public string DisplayName { get; set; }
		public string HelpText { get; set; }
		public string ConfirmMessage { get; set; }
		public MethodSourceDefinition ExtensionMethod { get; set; }
		public List<ICommandLocation> Locations { get; set; } = new List<ICommandLocation>();
	}

	/// <summary>The answer to a command: what the admin tool is to do.</summary>
	public class ConfigurationDomainCommandResponse
	{
		public List<ClientDirective> Directives { get; private set; } = new List<ClientDirective>();
	}

	public static class ConfigurationDomainNodeExtensions
	{
		public static bool IsCapable( this IConfigurationDomainNode node, ConfigurationDomain.Capabilities capability )
		{
			return ( node.GetCapabilities() & capability ) == capability;
		}
	}
}
