// Stand-in for MFiles.VAF.Configuration.Domain: capabilities and status of configuration domains, and the directives
// with which a command's response tells the admin tool what to do.
using System;
using System.Collections.Generic;
using MFiles.VAF.Configuration.Interfaces.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MFiles.VAF.Configuration.Domain
{
	public class ConfigurationDomain
	{
		/// <summary>What a domain node offers; several names stand for the same flag.</summary>
		[Flags]
		public enum Capabilities
		{
			None = 0,
			StructuredGui = 1,
			Configuration = StructuredGui,
			TextEditor = 2,
			TextValidation = 4,
			HasConfigValidations = TextValidation,
			BinaryDownload = 8,
			Id = 16,
			StatusSummary = 32,
			Dashboard = 64,
			HasDashboards = Dashboard,
			MenuView = 128,
			DecoratedContent = 256,
			Commands = 512,
			DomainCommands = Commands,
			SUBNODES = 1024,
			HasSubDomains = SUBNODES,
			ClientConfFeatures = 2048,
			UserSpecificConfiguration = 4096
		}

		/// <summary>The namespaces under which domains are registered.</summary>
		public static class DefaultNamespaces
		{
			public const string ConnectorDomains = "M-Files.Configuration.ConnectorDomains";
		}
	}

	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum DomainStatus
	{
		Undefined = 0,
		OK = 1,
		Ok = OK,
		Pass = OK,
		Warning = 2,
		Error = 3,
		Fail = Error,
		Inactive = 4,
		Disabled = Inactive
	}

	/// <summary>A short status of a domain or a dashboard item.</summary>
	public class DomainStatusSummary
	{
		public DomainStatus Status { get; set; }
		public string Label { get; set; }
		public string Description { get; set; }
	}

	/// <summary>An instruction to the admin tool in a command's response; the nested classes are the kinds.</summary>
	public abstract class ClientDirective
	{
		[JsonProperty( "directive" )]
		public string Directive => this.GetType().Name;

		[JsonConverter( typeof( StringEnumConverter ) )]
		public enum DashboardUpdateMode
		{
			Refresh,
			Replace
		}

		public class ShowMessage : ClientDirective
		{
			public string Message { get; set; }
		}

		public class ShowModalDashboard : ClientDirective
		{
			public string Content { get; set; }
		}

		public class LoadConfiguration : ClientDirective
		{
			public string Configuration { get; set; }
			public bool IsDirty { get; set; }
		}

		public class UpdateCommands : ClientDirective
		{
			public List<IConfigurationDomainCommand> Commands { get; set; }
		}

		public class RefreshDashboard : ClientDirective { }

		public class UpdateDashboard : ClientDirective
		{
			public string Node { get; set; }
			public string Content { get; set; }
			public DashboardUpdateMode Mode { get; set; }
		}

		public class UpdateDomain : ClientDirective
		{
			public string Node { get; set; }
		}

		public class RemoveNode : ClientDirective
		{
			public string Node { get; set; }
		}

		public class UpdateStatus : ClientDirective
		{
			public string Node { get; set; }
		}
	}
}
