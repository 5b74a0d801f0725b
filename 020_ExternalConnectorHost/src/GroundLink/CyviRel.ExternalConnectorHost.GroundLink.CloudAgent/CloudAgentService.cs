/*
 * Exposes the cloud agent as an application service and as the root node of a configuration domain
 * in the admin tool. Initialize loads the settings, checks them and registers this object with an
 * admin configuration manager. After that, the domain callbacks read the stored settings and ask
 * the injected ICloudAgentOperations for remote vaults and their service status. From these they
 * build status summaries, dashboards, sub-domain nodes and per-service forget commands. Extension
 * method calls return sub-domain definitions or a JSON status list, or are handed to the admin
 * manager. Saving configuration replaces the stored settings, rechecks validity and raises
 * SettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.ExternalConnectorHost.GroundLink.Configuration;
using Newtonsoft.Json;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class CloudAgentService :
        IServiceConfigurationDomainNode,
        MFiles.VAF.Configuration.AdminConfigurations.IConfigurationDomainNode,
        CyviRel.Extensibility.Applications.IService,
        CyviRel.Extensibility.Applications.IExtensionMethodTarget
    {
        /// <summary>
        /// Enabled, ReinitializationDelaySeconds, KeepAliveIntervalSeconds, Debug and TraceOptions
        /// read the stored settings, which are null until Initialize runs, so reading them earlier
        /// throws.
        /// </summary>
        public virtual bool Enabled => this.settings.Enabled;
        public virtual bool IsValid { get; private set; }
        /// <summary>
        /// True only when the settings are enabled and passed the validity check made in Initialize
        /// or SaveConfiguration.
        /// </summary>
        public virtual bool CanRun => this.Enabled && this.IsValid;
        public virtual int ReinitializationDelaySeconds => this.settings.ReinitializationDelaySeconds;
        public virtual int KeepAliveIntervalSeconds => this.settings.KeepAliveIntervalSeconds;
        public virtual bool Debug => this.settings.Debug;
        public virtual GroundLinkTraceOptions TraceOptions => this.settings.TraceOptions;

        /// <summary>
        /// Raised after SaveConfiguration has replaced the settings and recomputed IsValid, so
        /// handlers see both updated.
        /// </summary>
        public virtual event EventHandler<EventArgs> SettingsChanged;

        private ICloudAgentOperations cloudAgentOps;
        private readonly SettingsHelper<CloudAgentSettings> settingsHelper;
        /// <summary>
        /// Replaced wholesale by Initialize and SaveConfiguration; GetSettings hands out copies of
        /// it.
        /// </summary>
        private CloudAgentSettings settings;
        private readonly ImlAdminConfigurationManagerFactory adminManagerFactory;
        /// <summary>
        /// Created by Initialize and again by Reinitialize; ExecuteExtensionMethod forwards
        /// unmatched commands to it, so it must be set before such calls.
        /// </summary>
        private ImlAdminConfigurationManager adminManager;
        private RemoteVaultConfigurationNodeFactory vaultNodeFactory;
        private List<RemoteServiceStatusInfo> services;

        #region IService
        public virtual Guid Guid => CloudAgentApplication.AppGuid;
        public virtual GroundLinkLogger Logger { get; protected set; } = null;
        public virtual string Name { get; private set; } = Strings.GroundLink_VaultApplicationName;

        /// <summary>
        /// Only cloudAgentOps is required; each omitted helper or factory is replaced by a default
        /// instance, so callers may pass substitutes.
        /// </summary>
        public CloudAgentService(
            ICloudAgentOperations cloudAgentOps,
            SettingsHelper<CloudAgentSettings> settingsHelper = null,
            ImlAdminConfigurationManagerFactory adminManagerFactory = null,
            RemoteVaultConfigurationNodeFactory vaultNodeFactory = null
        )
        {
            if (cloudAgentOps == null) throw new ArgumentNullException("cloudAgentOps");
            this.cloudAgentOps = cloudAgentOps;

            this.settingsHelper = settingsHelper ?? new CloudAgentSettingsHelper();
            this.adminManagerFactory = adminManagerFactory ?? new ImlAdminConfigurationManagerFactory();
            this.vaultNodeFactory = vaultNodeFactory ?? new RemoteVaultConfigurationNodeFactory();
        }

        public virtual void Initialize(MFilesAPI.Vault vault, GroundLinkLogger logger = null)
        {
            if (vault == null) throw new ArgumentNullException("vault");

            // Pass on the log extension wrapper.
            this.Logger = logger;

            // Retrieve settings and determine whether those are correct?
            this.settings = this.settingsHelper.Load(vault);
            // IsValid is computed from the settings just loaded, so it has to follow Load.
            this.IsValid = this.settingsHelper.IsValid(vault, this.settings);

            // Register admin configuration domain namespace.
            this.adminManager = this.adminManagerFactory.Create(
                vault,
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains,
                this.Guid
            );
            // This object becomes the root configuration node, so the IConfigurationDomainNode
            // members below answer the admin requests for it; Logger may be null, hence the guard.
            this.adminManager.AddRootNode(this);
            if (this.Logger != null)
                this.Logger.Debug(
                    "Registered Ground Link configuration node.\n" +
                    "Namespace: " + this.adminManager.RegistrationNamespace
                );
        }

        /// <summary>
        /// Only recreates the admin manager and registers the node again; settings, IsValid and
        /// Logger keep the values from the last Initialize or SaveConfiguration.
        /// </summary>
        public virtual void Reinitialize(MFilesAPI.Vault vault)
        {
            if (vault == null) throw new ArgumentNullException("vault");

            // Register admin configuration domain namespace again.
            this.adminManager = this.adminManagerFactory.Create(
                vault,
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.DefaultNamespaces.ConnectorDomains,
                this.Guid
            );
            this.adminManager.AddRootNode(this);
            if (this.Logger != null)
                this.Logger.Debug(
                    "Registered Ground Link configuration node." +
                    "\nNamespace:" + this.adminManager.RegistrationNamespace
                );
        }

        public virtual void Uninitialize() { }
        #endregion  // IService

        /// <summary>
        /// Returns a new object built by Clone, so changing the returned object's properties
        /// doesn't alter the stored settings; throws if Initialize has not run.
        /// </summary>
        public virtual CloudAgentSettings GetSettings() => this.settings.Clone();

        #region IExtensionMethodTarget
        public virtual bool CheckExtensionMethodAccess(
            CyviRel.Extensibility.Applications.IOperationContext operationContext,
            string instance,
            string method
        )
        {
            // All allowed by default.
            return true;
        }

        /// <summary>
        /// Dispatches in order: a settings-schema request naming an instance returns that vault's
        /// sub-domain definitions, the status method returns JSON, and anything else goes to the
        /// admin manager with input passed both as the raw input and as the only argument.
        /// </summary>
        public virtual string ExecuteExtensionMethod(
            CyviRel.Extensibility.Applications.IOperationContext operationContext,
            string instance,
            string method,
            string input
        )
        {
            // Vault service sub-domain definitions for admin app.
            if (!String.IsNullOrWhiteSpace(instance) &&
                method == Enum.GetName(typeof(
                    MFiles.VAF.Configuration.AdminConfigurations.BuiltInDomainCommand
                ), MFiles.VAF.Configuration.AdminConfigurations.BuiltInDomainCommand.GetSettingsSchema)
                )
                return this.GenerateVaultSubDomainDefinitions(Guid.Parse(instance));

            // Status info for GroundLink Admin.
            if (method == "GetStatusInfoForRemoteServices")
                return this.GetStatusInfoForRemoteServices();

            // Other commands - pass onto IML admin config manager.
            var reqCtx = new ImlConfigurationRequestContext(operationContext.TransactionVault);
            return this.adminManager.ProcessRequest(
                reqCtx,
                input,
                method,
                new string[] { input }
            );
        }

        /// <summary>
        /// Joins the domain definitions of the vault's connected services into bracketed,
        /// comma-separated text, skipping disconnected services and blank definitions. For example,
        /// connected services with definitions {a}, blank and {b} give [{a},{b}]; no usable service
        /// gives []. Each definition is inserted unchanged, so the result is a JSON array only if
        /// each one is JSON text.
        /// </summary>
        public virtual string GenerateVaultSubDomainDefinitions(Guid vaultGuid)
        {
            var definitions = new List<string>();
            foreach (var svc in this.cloudAgentOps.GetStatusInfoForRemoteServices(vaultGuid))
                if (svc.IsConnected && !String.IsNullOrWhiteSpace(svc.DomainDefinition))
                    definitions.Add(svc.DomainDefinition);
            return "[" + String.Join(",", definitions) + "]";
        }
        #endregion  // IExtensionMethodTarget

        #region IConfigurationDomainNode
        public virtual string ServiceId => CloudAgentApplication.AppGuid.ToString("D");

        public virtual MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities GetCapabilities()
        {
            return MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.DomainCommands |
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.ClientConfFeatures |
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.UserSpecificConfiguration |
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.HasDashboards |
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.HasSubDomains |
                MFiles.VAF.Configuration.Domain.ConfigurationDomain.Capabilities.HasConfigValidations;
        }

        /// <summary>
        /// The refresh command always comes first, followed by one forget command for each
        /// forgettable service across all remote vaults, each ID containing that service's remote
        /// GUID.
        /// </summary>
        public virtual IEnumerable<MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand> GetCommands(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            var commands = new List<MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand>();
            commands.Add(this.GetRefreshCommand());
            foreach (var vaultSvc in this.cloudAgentOps.GetStatusInfoForRemoteServices())
                if (vaultSvc.IsForgettable)
                    commands.Add(this.GetForgetServiceCommand(vaultSvc));
            return commands;
        }

        /// <summary>
        /// Settings text comes from the helper in redacted form; SaveConfiguration sends edited
        /// text back through SaveRedactedText.
        /// </summary>
        public virtual string GetConfiguration(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            return this.settingsHelper.LoadRedactedText(context);
        }

        public virtual MFiles.VAF.Configuration.JsonEditor.Schema GetConfigurationSchema(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            return this.settingsHelper.GetSchema(context);
        }

        /// <summary>
        /// Builds a status dashboard: a banner, a table with the vault GUID, then either a notice
        /// that no remote vaults are known or one service listing per remote vault, using that
        /// vault's GUID as the tree path.
        /// </summary>
        public virtual string GetDashboardContent(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            // Create status dashboard.
            var dash = new MFiles.VAF.Configuration.Domain.Dashboards.StatusDashboard();
            // Ties the dashboard's update action to RefreshAll, the ID built by GetRefreshCommand
            // and also listed by GetCommands.
            dash.UpdateCommand = this.GetRefreshCommand().ID;
            dash.RefreshInterval = 10;

            // Banner.
            var styles = "float: right;position: relative;background: url( './img/conf_groundlink.png' ) no-repeat;" +
                "width: 128px;height: 128px;";
            // Resource text goes through Escape, so characters such as < or & are sent as entities
            // rather than read as markup.
            dash.Contents.Add(new MFiles.VAF.Configuration.Domain.Dashboards.DashboardCustomContent(
                "<div style=\"margin-top:1em;\"><div style=\"" + styles + "\"></div>" +
                this.Escape(Strings.CloudAgent_Dashboard_TopText) + "</div>"
                ));

            // Vault guid.
            dash.Contents.Add(new MFiles.VAF.Configuration.Domain.Dashboards.DashboardCustomContent(
                "<table style=\"border:0px;color:#333;margin:12px 0px;font-size:12px;\">" +
                "<tbody><tr><td style=\"padding-right:6px;\">" +
                this.Escape(Strings.CloudAgent_Dashboard_VaultGuidColLabel) + "</td>" +
                "<td>" + this.Escape(context.Vault.GetGUID()) + "</td></tr>" +
                "</tbody></table>"
                ));

            // Known remote vaults & connections.
            var vaults = this.cloudAgentOps.GetRemoteVaults().ToArray();
            // The vaults were materialized with ToArray, so the count check and the loop use one
            // result of GetRemoteVaults.
            if (vaults.Length == 0)
            {
                dash.AddContent(new MFiles.VAF.Configuration.Domain.Dashboards.DashboardCustomContent(
                    "<div class=\"info-banner\">" +
                    this.Escape(Strings.CloudAgent_Dashboard_NoRemoteVaults) +
                    "</div>"
                ));
            }
            else
            {
                foreach (var vault in vaults)
                {
                    // Services are fetched by vault GUID, so each listing holds only that vault's
                    // services.
                    var vaultSvcs = this.cloudAgentOps.GetStatusInfoForRemoteServices(vault.Guid);
                    var name = String.Format(Strings.CloudAgent_Dashboard_ServicesHeader, vault.Name);
                    var treePath = vault.Guid.ToString("D");
                    dash.Contents.Add(this.GetRemoteVaultServiceListing(name, treePath, vaultSvcs));
                }
            }

            // Complete.
            return dash.ToString();
        }

        public virtual string GetDescription(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            return Strings.GroundLink_Domain_Description;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "Jubjubnest_NameMethodsWithPascalCasing", Justification = "Interface method, we can't choose the name.")]
        public virtual string GetID() => this.ServiceId;

        public virtual string GetName(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            return Strings.GroundLink_Domain_Label;
        }

        public virtual int GetSortPriority(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            return 99;  // Towards the bottom.
        }

        /// <summary>
        /// Checks run in priority order: disabled, then invalid settings, then whether the server
        /// is listening. By the third branch Enabled and IsValid are already true, so the outcome
        /// rests on IsServerListening. When the server isn't listening, the description is the last
        /// server error's message, or null if GetLastServerError returns null.
        /// </summary>
        public virtual MFiles.VAF.Configuration.Domain.DomainStatusSummary GetStatusSummary(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            var summary = new MFiles.VAF.Configuration.Domain.DomainStatusSummary();
            if (!this.settings.Enabled)
            {
                summary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Disabled;
                summary.Label = Strings.CloudAgent_Status_Disabled;
            }
            else if (!this.IsValid)
            {
                summary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Error;
                summary.Label = Strings.CloudAgent_Status_Error;
                summary.Description = Strings.CloudAgent_Error_InvalidConfiguration;
            }
            else if (this.CanRun && cloudAgentOps.IsServerListening())
            {
                summary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Ok;
                summary.Label = Strings.CloudAgent_Status_Active;
            }
            else
            {
                summary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Error;
                summary.Label = Strings.CloudAgent_Status_Error;
                summary.Description = cloudAgentOps.GetLastServerError()?.Message;
            }
            return summary;
        }

        /// <summary>
        /// Builds a new node for every remote vault on each call, all sharing this service's ID and
        /// operations object; nothing is cached between calls.
        /// </summary>
        public virtual IEnumerable<MFiles.VAF.Configuration.AdminConfigurations.IConfigurationDomainNode> GetSubDomainNodes(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context
        )
        {
            var vaultNodes = new List<RemoteVaultConfigurationNode>();
            foreach (var vaultInfo in this.cloudAgentOps.GetRemoteVaults())
            {
                var node = this.vaultNodeFactory.Create(this.ServiceId, vaultInfo, this.cloudAgentOps);
                vaultNodes.Add(node);
            }
            return vaultNodes;
        }

        /// <summary>
        /// The helper saves the text and returns the parsed settings. IsValid is recomputed before
        /// SettingsChanged fires, so handlers see both updated, and the client status is refreshed
        /// last.
        /// </summary>
        public virtual void SaveConfiguration(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context,
            string configuration,
            MFiles.VAF.Configuration.AdminConfigurations.ClientOperations clientOps
        )
        {
            var newSettings = this.settingsHelper.SaveRedactedText(context, configuration);

            // Update node.
            this.settings = newSettings;
            this.IsValid = this.settingsHelper.IsValid(context.Vault, this.settings);

            // Changed?
            this.OnSettingsChanged();

            // Refresh UI.
            clientOps.UpdateStatus(null);
        }

        /// <summary>
        /// Validates the given text, which may be null, against the vault; nothing is stored or
        /// changed here.
        /// </summary>
        public virtual IEnumerable<MFiles.VAF.Configuration.ValidationFinding> Validate(
            MFiles.VAF.Configuration.AdminConfigurations.IConfigurationRequestContext context,
            string configuration = null
        )
        {
            return this.settingsHelper.ValidateSettings(context.Vault, configuration);
        }
        #endregion  // IConfigurationDomainNode

        #region Helpers
        /// <summary>
        /// RefreshAll makes the client reload the domain and replace the whole dashboard; a new
        /// command object is built on each call.
        /// </summary>
        public MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand GetRefreshCommand()
        {
            return new MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand
            {
                ID = "RefreshAll",
                Execute = (context, op) =>
                {
                    op.UpdateDomain(null);
                    op.UpdateDashboard(null, null, MFiles.VAF.Configuration.Domain.ClientDirective.DashboardUpdateMode.Replace);
                }
            };
        }

        /// <summary>
        /// The command's action captures the status object passed here, so it acts on that
        /// service's remote GUID and vault GUID as they were when the command was built.
        /// </summary>
        public MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand GetForgetServiceCommand(RemoteServiceStatusInfo service)
        {
            var cmd = new MFiles.VAF.Configuration.AdminConfigurations.CustomDomainCommand
            {
                ID = String.Format("ForgetService_{0}", service.RemoteGuid),
                DisplayName = Strings.GroundLink_ForgetService_Label,
                Execute = (context, op) =>
                {
                    // Don't remove remote vault node if we still have services for it.
                    var vaultNode = this.GetSubDomainNodes(context).FirstOrDefault(n =>
                        n is RemoteVaultConfigurationNode &&
                        ((RemoteVaultConfigurationNode)n).VaultInfo.Guid == service.VaultGuid
                    );
                    // The vault node's location is found before the service is forgotten, and is
                    // used only to remove the node once the vault has no services left.
                    var vaultNodeLoc = op.DefaultNodeLocation.CreateSubNodeLocation(vaultNode);

                    // Forget the service.
                    this.cloudAgentOps.ForgetService(service.RemoteGuid);
                    // Count() < 1 means the forgotten service was the vault's last one, so its
                    // node is removed; otherwise the node stays.
                    if (this.cloudAgentOps.GetStatusInfoForRemoteServices(service.VaultGuid).Count() < 1)
                    {
                        op.RemoveNode(vaultNodeLoc);
                    }

                    // Update UI.
                    op.UpdateDomain(null);
                    op.UpdateDashboard(null, null, MFiles.VAF.Configuration.Domain.ClientDirective.DashboardUpdateMode.Replace);
                }
            };
            // Confirmation is asked only when the service has connections; with 3 connections the
            // warning text is formatted with 3.
            if (service.Connections.Count > 0)
                cmd.ConfirmMessage = String.Format(
                    Strings.GroundLink_ForgetService_Warning,
                    service.Connections.Count
                );

            return cmd;
        }

        /// <summary>
        /// Builds one list item per service, Ok when connected and Disabled when not, raised to
        /// Error when any of its connections is flagged duplicate; forgettable services also get a
        /// negative-styled forget button.
        /// </summary>
        public MFiles.VAF.Configuration.Domain.Dashboards.DashboardList GetRemoteVaultServiceListing(
            string name,
            string treePath,
            IEnumerable<RemoteServiceStatusInfo> services
        )
        {
            var dash = new MFiles.VAF.Configuration.Domain.Dashboards.DashboardList();

            dash.Title = name;
            dash.TreePath = treePath;

            foreach (var service in services)
            {
                var svcDashboard = new MFiles.VAF.Configuration.Domain.Dashboards.DashboardListItem();
                dash.Items.Add(svcDashboard);

                svcDashboard.Title = service.Name;
                svcDashboard.StatusSummary = new MFiles.VAF.Configuration.Domain.DomainStatusSummary();
                var duplicateIdShares = new List<string>();
                // A repository service is found only when the operations object is a
                // CloudAgentApplication holding a GroundLinkRepositoryService with the same remote
                // GUID; otherwise svcRepo is null and no duplicates are reported.
                var svcRepo = (this.cloudAgentOps as CloudAgentApplication)
                        ?.Services.FirstOrDefault(s =>
                            s is GroundLinkRepositoryService &&
                            ((GroundLinkRepositoryService)s).ServiceInfo?.RemoteGuid == service.RemoteGuid
                        )
                            as GroundLinkRepositoryService;
                if (svcRepo != null)
                {
                    // Names of duplicate-flagged connections are wrapped in double quotes, so
                    // names A and B later appear as "A", "B" after the join below.
                    duplicateIdShares = svcRepo.ServiceInfo
                        .GetConnections()
                            .Where(c => c.Item1.Duplicate)
                            .Select(c => "\"" + c.Item1.Name + "\"")
                                .ToList();
                }
                if (!service.IsConnected)
                {
                    svcDashboard.StatusSummary.Label = Strings.GroundLink_Status_Disconnected;
                    svcDashboard.StatusSummary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Disabled;
                }
                else
                {
                    svcDashboard.StatusSummary.Label = Strings.GroundLink_Status_Connected;
                    svcDashboard.StatusSummary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Ok;
                }
                // Error replaces the connected or disconnected status but keeps its label; the
                // inner content shows the duplicate-ID text and the quoted names.
                if (duplicateIdShares.Count() > 0)
                {
                    svcDashboard.StatusSummary.Status = MFiles.VAF.Configuration.Domain.DomainStatus.Error;
                    svcDashboard.InnerContent = new MFiles.VAF.Configuration.Domain.Dashboards.DashboardCustomContent(xml =>
                    {
                        var frag = xml.CreateDocumentFragment();
                        var para = xml.CreateElement("p");
                        frag.AppendChild(para);
                        para.InnerText = Strings.GroundLink_DuplicateConnectionID;
                        var list = xml.CreateElement("ul");
                        para.AppendChild(list);
                        list.SetAttribute("style", "list-style:none;");
                        var item = xml.CreateElement("li");
                        list.AppendChild(item);
                        item.InnerText = String.Join(", ", duplicateIdShares);
                        return frag;
                    });
                }

                if (service.IsForgettable)
                {
                    var forgetCmd = this.GetForgetServiceCommand(service);
                    // DomainCommandID uses the ID made by GetForgetServiceCommand, the same ID
                    // GetCommands lists, so the button reaches that command.
                    var cmd = new MFiles.VAF.Configuration.Domain.Dashboards.DashboardDomainCommand
                    {
                        DomainCommandID = forgetCmd.ID,
                        Style = MFiles.VAF.Configuration.Domain.Dashboards.DashboardCommandStyle.Negative,
                        Title = forgetCmd.DisplayName
                    };
                    svcDashboard.Commands.Add(cmd);
                }
            }

            return dash;
        }

        /// <summary>
        /// Serializes all remote service status with Json.NET; because RemoteServiceStatusInfo is a
        /// DataContract, only its DataMember properties are written, so DomainDefinition is left
        /// out.
        /// </summary>
        public string GetStatusInfoForRemoteServices()
        {
            var svcs = this.cloudAgentOps.GetStatusInfoForRemoteServices();
            return JsonConvert.SerializeObject(svcs.ToArray());
        }

        private void OnSettingsChanged()
        {
            // The null-conditional call skips raising when no handler is attached.
            this.SettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, double and single quotes with XML
        /// entities for text placed into dashboard HTML.
        /// </summary>
        private string Escape(string content) => System.Security.SecurityElement.Escape(content);
        #endregion  // Helpers
    }
}
