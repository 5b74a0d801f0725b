using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.Interfaces.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink.Configuration
{
	public class ImlConfigurationRequestContext : IConfigurationRequestContext
	{
		public MFilesAPI.Vault Vault { get; private set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming",
			"Jubjubnest_NamePropertiesWithPascalCase",
			Justification = "Interface property, we can't choose the name.")]
		public int CurrentUserID => this.Vault.CurrentLoggedInUserID;

		public MFilesAPI.SessionInfo CurrentUserSessionInfo => null;

		public ImlConfigurationRequestContext(MFilesAPI.Vault vault)
		{
			this.Vault = vault;
		}
	}

	public class ImlAdminConfigurationManager : AdminConfigurationManagerBase, IDisposable
	{
		public const string DomainPathKey = "domainPath";
		public Guid ApplicationGuid { get; private set; }

		public ImlAdminConfigurationManager(MFilesAPI.Vault vault, string registrationNamespace, Guid applicationGuid)
			: base(vault, registrationNamespace)
		{
			this.ApplicationGuid = applicationGuid;
		}

		public override string GetNodeReference(DomainNodeLocation nodeLocation)
		{
			// Go through the parents of the node and create a path of ids.
			string reference = nodeLocation.Node.GetID();
			for (var parent = nodeLocation.Parent; parent != null; parent = parent.Parent)
			{
				reference = parent.Node.GetID() + "." + reference;
			}

			return reference;
		}

		public override DomainNodeLocation ResolveNodeReference(IConfigurationRequestContext context, string reference)
		{
			// Parse the reference to get the real reference in our manager.
			var serialized = JsonConvert.DeserializeObject<Dictionary<string, object>>(reference);
			var idPath = new Queue<string>(((string)serialized[DomainPathKey]).Split('.'));

			// root is the list of root nodes as locations
			var root = this.RegisteredRootNodes.Select(n => new DomainNodeLocation(n, null));

			// recursive search the list using the idPath
			var result = ResolveNodeRecurse(context, root, idPath);

			if (result == null)
				throw new DomainNodeNotFoundException(reference);

			return result;
		}

		private DomainNodeLocation ResolveNodeRecurse(IConfigurationRequestContext context,
			IEnumerable<DomainNodeLocation> nodeLocations, Queue<string> idPath)
		{
			var currentId = idPath.Dequeue();

			foreach (var nodeLoc in nodeLocations)
			{
				if (nodeLoc.Node.GetID() == currentId)
				{
					// this is the right node - if this should be the end of the path we are done
					if (idPath.Count == 0)
						return nodeLoc;

					if (!nodeLoc.Node.IsCapable(MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.SUBNODES))
						break;

					// get the next level of children and recurse
					var subLocs = nodeLoc.Node.GetSubDomainNodes(context).Select(n => nodeLoc.CreateSubNodeLocation(n));
					return ResolveNodeRecurse(context, subLocs, idPath);
				}
			}

			// wrong node, do not descend further - the given path was unresolvable
			return null;
		}

		public override SourceDefinition CreateSourceDefinition(DomainNodeLocation nodeLocation,
			BuiltInDomainCommand command, params string[] argNames)
		{
			var input = new Dictionary<string, object>();
			foreach (var arg in argNames)
			{
				input.Add(arg, null);
			}
			return new SourceDefinition(CreateSource(nodeLocation, command, input));
		}

		public override SourceDefinition CreateReadWriteConfigurationSourceDefinition(DomainNodeLocation nodeLocation)
		{
			var def = CreateSourceDefinition(nodeLocation, BuiltInDomainCommand.GetConfiguration);
			var readWriteMethodSource = def.Source as ExtendedVaultExtensionMethodSource;
			readWriteMethodSource.Write = CreateExtendedVaultExtensionMethodCall(nodeLocation,
				BuiltInDomainCommand.SetConfiguration, new Dictionary<string, object>() { { "text", null } });
			return def;
		}

		public override MethodSourceDefinition CreateCommandMethodSource(DomainNodeLocation nodeLocation, string commandId)
		{
			return new MethodSourceDefinition((IMethodSource)CreateSource(nodeLocation, commandId));
		}

		/// <summary>
		/// Creates a call to built in command in the subconfigurations.
		/// </summary>
		protected virtual ExtendedVaultExtensionMethodCall CreateExtendedVaultExtensionMethodCall(
			DomainNodeLocation nodeLocation, BuiltInDomainCommand command,
			Dictionary<string, object> input = null)
		{
			string commandName = Enum.GetName(typeof(BuiltInDomainCommand), command);
			return CreateExtendedVaultExtensionMethodCall(nodeLocation, commandName, input);
		}

		/// <summary>
		/// Creates a call to a configuration extension method.
		/// </summary>
		protected virtual ExtendedVaultExtensionMethodCall CreateExtendedVaultExtensionMethodCall(
			DomainNodeLocation nodeLocation, string command,
			Dictionary<string, object> input)
		{
			input = input ?? new Dictionary<string, object>();
			input[DomainPathKey] = GetNodeReference(nodeLocation);

			var extMethodSource = new ExtendedVaultExtensionMethodCall
			{
				ApplicationGuid = this.ApplicationGuid.ToString("D"),
				Service = "",
				Instance = "",
				Method = command ?? "",
				Input = input
			};

			// Add service and instance ids, if possible.
			var svcNode = nodeLocation.Node as IServiceConfigurationDomainNode;
			var svcInstNode = nodeLocation.Node as IServiceInstanceConfigurationDomainNode;
			if (svcNode != null)
			{
				extMethodSource.Service = svcNode.ServiceId;
			}
			else if (svcInstNode != null)
			{
				extMethodSource.Service = svcInstNode.ServiceId;
				extMethodSource.Instance = svcInstNode.InstanceId;
			}

			return extMethodSource;
		}

		/// <summary>
		/// Creates a configuration domain source that will invoke the given built in command in subconfigurations.
		/// </summary>
		protected virtual ExtendedVaultExtensionMethodSource CreateSource(
			DomainNodeLocation nodeLocation, BuiltInDomainCommand command,
			Dictionary<string, object> input = null)
		{
			string commandName = Enum.GetName(typeof(BuiltInDomainCommand), command);
			return CreateSource(nodeLocation, commandName, input);
		}

		/// <summary>
		/// Creates a configuration domain source that will invoke the given configuration extension method.
		/// </summary>
		protected virtual ExtendedVaultExtensionMethodSource CreateSource(
			DomainNodeLocation nodeLocation, string command,
			Dictionary<string, object> input = null)
		{
			return new ExtendedVaultExtensionMethodSource()
			{
				Read = CreateExtendedVaultExtensionMethodCall(nodeLocation, command, input)
			};
		}

		public override ConfigurationDomainCommandResponse SaveConfiguration(IConfigurationRequestContext context,
			DomainNodeLocation nodeLocation, string configuration)
		{
			// Hack around the weird configuration object that VAF wants to have as json, even though the received data is already json.
			var correctJson = Newtonsoft.Json.Linq.JObject.Parse(configuration)["text"].Value<string>();
			return base.SaveConfiguration(context, nodeLocation, correctJson);
		}
	}
}
