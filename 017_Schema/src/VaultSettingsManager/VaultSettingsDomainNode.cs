using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common;
using MFiles.VAF.Configuration.Domain;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.Logic;
using MFilesAPI;
using Newtonsoft.Json;
using CyviRel.VaultSettingsManager.JsonTargets;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule.EmailSection;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule.PushSection;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Faceting;

namespace CyviRel.VaultSettingsManager
{
    public class VaultSettingsDomainNode : IConfigurationDomainNode
    {
        // JSON source and target operators.        
        private List<JsonTarget<Schema.VaultSettings.VaultSettingsSchema>> targets;

        // The named value storage, which our sources and targets use.
        private NamedValueStorage namedValueStorage;

        // Our security settings object - handles encryption and security attributes.
        private SecuritySettings<Schema.VaultSettings.VaultSettingsSchema> securitySettings;

        // Whether the vault is read-only.
        private bool readOnly;
        
        public VaultSettingsDomainNode(Vault vault, bool allowWriteOnRead)
        {
            // Create the named value storage for this vault.
            this.namedValueStorage = new NamedValueStorage(vault);
            
            // Create the JSON targets, which are mapped to the values stored in SysUtilsAdmin
            this.targets = new List<JsonTarget<Schema.VaultSettings.VaultSettingsSchema>>();
            this.targets.Add(new ServerJson(vault, this.namedValueStorage));
            if (FlaggedFeatures.Server.F5494_ClientSettings)
                this.targets.Add(new RegistryJson(vault, this.namedValueStorage));
            this.targets.Add(new ClientJson(vault, this.namedValueStorage));
            this.targets.Add(new CommentsJson(vault, this.namedValueStorage));
            this.targets.Add(new MFAdminJson(vault, this.namedValueStorage));

            if (FlaggedFeatures.Server.F5664_IndexerSettings)
                this.targets.Add(new IndexJson(vault, this.namedValueStorage));
            if (FlaggedFeatures.Server.F5426_SmartSearchFacets)
                this.targets.Add(new FacetJson(vault, this.namedValueStorage));


            // Initialize our security settings
            this.securitySettings = new SecuritySettings<Schema.VaultSettings.VaultSettingsSchema>(MFiles.VAF.Configuration.SecurityAttribute.UserLevel.SystemAdmin);
            this.readOnly = !allowWriteOnRead;
        }

        /// <summary>
        /// Load configuration "structure" values from the database and built an object whose layout reflects our JSON structure.
        /// </summary>
        /// <returns>A JSON object (actually, a JObject from the Newtonsoft.Json bundle). </returns>
        public JObject LoadConfigurationStructure()
        {
            JObject sources = new JObject();
            foreach (var targetJson in this.targets)
            {
                sources = targetJson.PopulateSourceValues(sources);
            }

            // All done!
            return sources;
        }

        public Schema.VaultSettings.VaultSettingsSchema LoadConfiguration()
        {
            return this.LoadConfigurationStructure().ToObject<Schema.VaultSettings.VaultSettingsSchema>();
        }

        /// <summary>
        /// Return what ways in which this domain node supports administration.
        /// </summary>
        /// <returns>Capabilities flags</returns>
        public ConfigurationDomain.Capabilities GetCapabilities()
        {
            return ConfigurationDomain.Capabilities.StructuredGui | ConfigurationDomain.Capabilities.TextEditor | ConfigurationDomain.Capabilities.TextValidation | ConfigurationDomain.Capabilities.BinaryDownload;
        }

        /// <summary>
        /// A unique identifier for this domain node.
        /// </summary>
        /// <returns></returns>
        public string GetID()
        {
            return "VaultSettings";
        }

        /// <summary>
        /// The friendly name for the domain node.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetName(IConfigurationRequestContext context)
        {
            return Resources.TextResources.VaultSettingsDomainNode__Label;
        }

        /// <summary>
        /// The friendly description for the domain node.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetDescription(IConfigurationRequestContext context)
        {
            return Resources.TextResources.VaultSettingsDomainNode__Description;
        }

        /// <summary>
        /// Allows selecting where the domain node should be positioned in the initial tree structure.
        /// This can be used to prioritize important domains nodes over less-important ones.
        /// We would like the server settings to be seen first, as that is the most-used area in M-Files.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Sorting index - lower numbers have a higher priority.</returns>
        public int GetSortPriority(IConfigurationRequestContext context)
        {
            return 10;
        }

        /// <summary>
        /// Retrieves any sub-domains that should be displayed underneath this node in the tree.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public IEnumerable<IConfigurationDomainNode> GetSubDomainNodes(IConfigurationRequestContext context)
        {
            // has no subnodes yet but this may change.
            return new IConfigurationDomainNode[0];
        }

        /// <summary>
        /// Allows the provision of "interesting" content on the dashboard page.
        /// </summary>
        /// <param name="context">The request context.</param>
        /// <returns></returns>
        public string GetDashboardContent(IConfigurationRequestContext context)
        {
            this.LoadConfigurationStructure();

            var mfAdminJson = this.targets.First((t) => t is MFAdminJson) as MFAdminJson;
            string content = "";
            if (mfAdminJson.SourcesMatch == true)
            {
                content += "<div style='margin:12px;color:green'>Round-Tripping Successful!</div>";
            }
            else
            {
                content += "<div style='margin:12px;color:red'>Round-Tripping Failed.</div>";

                content += "<h2 style='margin:12px;padding:0px;'>Original JSON</h2>";
                content += "<div style='margin:12px;white-space:pre-wrap;font-family:consolas'>";
                content += mfAdminJson.OriginalSource.ToString(Newtonsoft.Json.Formatting.Indented);
                content += "</div>";
            }

            return content;
        }

        /// <summary>
        /// Returns the configuration in JSON.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetConfiguration(IConfigurationRequestContext context)
        {
            // Load each setting into its target class.
            JObject jsonSource = this.LoadConfigurationStructure();

            // Build a json array of named values such that the names correspond to their id in our json, and the values correspond to the values of the setting. 
            NamedValues configuration = new NamedValues();
            
            foreach(var target in this.targets)
            {
                // Exclude all "Comments" sections - these are for JSON only and cannot be saved to a settings value.
                // Also exclude the MFAdmin settings as these are for round-trip testing only.
                if (target.GetType() == typeof(CommentsJson)) continue;
                if (target.GetType() == typeof(MFAdminJson)) continue;

                // We cannot save changes when running as read-only.
                if (this.readOnly) continue;

                if (!target.GenerateMissingArrayElementGuids(jsonSource)) continue;
                configuration[target.Key] = target.GetTargetJson(jsonSource);
            }

            //Should not be any unsupported data here.
            //Additional rows are removed in the validation so we can't get
            //them here and overwrite them on the next save.
            if (configuration.Names.Count > 0)
            {
                // Write the new values into the database.
                this.namedValueStorage.SetNamedValues(MFNamedValueType.MFNamedValueTypeConfigurationID, "M-Files.Settings", configuration);
            }
            
            // Return the sanitised values, these will be loaded by the browser.
            return securitySettings.StripPasswords(context, jsonSource);
        }

        /// <summary>
        /// Returns the configuration schema.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public MFiles.VAF.Configuration.JsonEditor.Schema GetConfigurationSchema(IConfigurationRequestContext context)
        {
            return new SchemaGenerator()
            {
                ResourceManager = Resources.TextResources.ResourceManager,
                ConfigurationRequestContext = context,
            }.GenerateSchema(typeof(Schema.VaultSettings.VaultSettingsSchema));
        }

        /// <summary>
        /// Saves a configuration previously the fetched from this domain node.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="clientOps">The client operations.</param>
        public void SaveConfiguration(IConfigurationRequestContext context, string configuration, ClientOperations clientOps)
        {
            // Load each setting into its target class.
            JObject jsonSource = this.LoadConfigurationStructure();

            // Load the source json.
            JObject submitedJsonSource = JObject.Parse(configuration);

            // Users shouldn't be able to save parts that don't have an appropriate security level.
            // We want to ignore these rather than erroring.
            configuration = securitySettings.EnforceSecurityAttribute(context, jsonSource, ref submitedJsonSource);

            // Make sure we test serializing this.
            JObject jsonTarget = JObject.Parse(configuration);
            
            // Build a json array of named values such that the names correspond to their id in our json, and the values correspond to the values of the setting. 
            NamedValues namedValues = new NamedValues();
            
            foreach(var target in this.targets)
            {
                namedValues[target.Key] = target.GetTargetJson(jsonTarget);
            }

            // Write the new values into the database.
            this.namedValueStorage.SetNamedValues(MFNamedValueType.MFNamedValueTypeConfigurationID, "M-Files.Settings", namedValues);
        }

        /// <summary>
        /// Validate the current, or a supplied, configuration.
        /// </summary>
        /// <param name="context">The configuration request context.</param>
        /// <param name="configuration">Optional, the configuration to check. If not provided, the current configuration is checked.</param>
        /// <returns>Any problems with the configuration.</returns>
        public IEnumerable<ValidationFinding> Validate(IConfigurationRequestContext context, string configuration = null)
        {

            try
            {
                Schema.VaultSettings.VaultSettingsSchema settings;

                // Allow us to check a supplied configuration, or check the current configuration.
                if (configuration != null)
                {
                    settings = Newtonsoft.Json.JsonConvert.DeserializeObject<Schema.VaultSettings.VaultSettingsSchema>(configuration);
                }
                else
                {
                    settings = this.LoadConfiguration();
                }

                // Perform the validations using the configured metadata structure rules.

                var mds = new MetadataStructureValidator();
                var vr = new ValidationResultForValidation();
                mds.ValidateItem(context.Vault, "Configuration", settings, vr,
                            Resources.TextResources.ResourceManager);

                // Perform our own custom validations.
                IEnumerable<ValidationFinding> customValidationFindings = this.CustomValidations(context, settings);

                // Include the annotations
                return vr.GetAsValidationFindings(false).Concat(customValidationFindings);
            }
            catch (Exception e)
            {
                var validationFinding = new ValidationFinding(ValidationFindingType.Error, "Configuration", e.Message + "\n\n" + e.StackTrace);

                return new[] { validationFinding };
            }
        }

        /// <summary>
        /// Extract a summary of the domain node status from the current configuration.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public DomainStatusSummary GetStatusSummary(IConfigurationRequestContext context)
        {
            return null;
        }

        /// <summary>
        /// Get a list of custom commands.
        /// </summary>
        /// <param name="context">Request context.</param>
        /// <returns>Custom commands.</returns>
        public IEnumerable<CustomDomainCommand> GetCommands(IConfigurationRequestContext context)
        {
            // No custom commands to report.
            return new CustomDomainCommand[0];
        }

        /// <summary>
        /// Perform some custom validations.
        /// </summary>
        /// <param name="context">The request context.</param>
        /// <param name="conf">The configuration.</param>
        /// <returns>Validation problems.</returns>
        private IEnumerable<ValidationFinding> CustomValidations(IConfigurationRequestContext context, Schema.VaultSettings.VaultSettingsSchema conf)
        {
            // Execute checks
            IEnumerable<ValidationFinding> hierarchyValidationFindings = this.HierarchyValidations(context, conf);
            IEnumerable<ValidationFinding> notificationValidationFindings = this.NotificationValidations(context, conf);
            IEnumerable<ValidationFinding> multiFileDocumentsValidationFindings = new List<ValidationFinding>();
            if(conf?.MultiFileDocuments != null) multiFileDocumentsValidationFindings = conf?.MultiFileDocuments.Validate();
            IEnumerable<ValidationFinding> searchValidations = this.SearchValidations(context, conf);

            List<IEnumerable<ValidationFinding>> validationFindingsList = new List<IEnumerable<ValidationFinding>>();
            validationFindingsList.Add(hierarchyValidationFindings);
            validationFindingsList.Add(notificationValidationFindings);
            validationFindingsList.Add(multiFileDocumentsValidationFindings);
            validationFindingsList.Add(searchValidations);

            return this.ConcatenateValidationFindings(validationFindingsList);
        }

        private IEnumerable<ValidationFinding> ConcatenateValidationFindings(List<IEnumerable<ValidationFinding>> validationFindingsList)
        {
            int iterations = validationFindingsList.Count();
            if (iterations == 1) return validationFindingsList[0];
            for (int i = 1; i < iterations; i++)
            {
                validationFindingsList[0] = validationFindingsList[0].Concat(validationFindingsList[i]);
            }
            return validationFindingsList[0];
        }

        private IEnumerable<ValidationFinding> HierarchyValidations(IConfigurationRequestContext context, Schema.VaultSettings.VaultSettingsSchema conf)
        {
            List<ValidationFinding> myFindings = new List<ValidationFinding>();
            if ( conf?.RealObjectTypeHierarchies?.Hierarchies == null )
                return myFindings;
            var hierarchies = conf.RealObjectTypeHierarchies.Hierarchies.ToArray();
            var count = conf.RealObjectTypeHierarchies.Hierarchies.Count();
            HashSet<long> lookups = new HashSet<long>();
            for (int i = 0; i < count; i++)
            {
                var lookup = hierarchies[i].LookupProp.Resolve(context.Vault, typeof(PropertyDef), false).ID;
                lookups.Add(lookup);
            }
            bool continueCheck = true;
            if (lookups.Count() != count )
            {
                continueCheck = false;
                ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning, 
                    "RealOTHierarchySettings", 
                    "A lookup is defined with multiple hierarchies");
                myFindings.Add(finding);
            }
            if (continueCheck)
            {
                for (int i = 0; i < count; i++)
                {
                    var lookup = context.Vault.PropertyDefOperations.GetPropertyDef(hierarchies[i].LookupProp.ID);
                    var hierarchy = context.Vault.PropertyDefOperations.GetPropertyDef(hierarchies[i].HierarchyProp.ID);

                    if (lookup.ValueList != hierarchy.ValueList)
                    {
                        string hierarchyName = hierarchies[i].HierarchyName;
                        string lookupName = lookup.Name;
                        string hierarchyPropName = hierarchy.Name;
                        string errMsg = "Hierarchy " + hierarchyName + " properties \"" + lookupName + "\" and \"" + hierarchyPropName + "\" are not for same object type";
                        ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning, "RealOTHierarchySettings",
                            errMsg);
                        myFindings.Add(finding);
                    }
                }
            }
            
            return myFindings;
        }

        private IEnumerable<ValidationFinding> NotificationValidations(IConfigurationRequestContext context, Schema.VaultSettings.VaultSettingsSchema conf)
        {
            List<ValidationFinding> myFindings = new List<ValidationFinding>();
            if (!FlaggedFeatures.Server.F8284_MoveNotificationTemplatesToAvs)
                return myFindings;
                
            bool emailRuleExists = conf?.Notifications?.NotificationTemplates?.EmailRule != null;
            bool pushRuleExists = conf?.Notifications?.NotificationTemplates?.PushRule != null;

            if (!(emailRuleExists || pushRuleExists))
                return myFindings;

            if (emailRuleExists)
            {
                var myEmailRules = conf.Notifications.NotificationTemplates.EmailRule.ToArray();
                var emailRuleCount = conf.Notifications.NotificationTemplates.EmailRule.Count();
                HashSet<int> uniqueEmailRules = new HashSet<int>();

                foreach(var singleEmailRule in myEmailRules)
                {
                    uniqueEmailRules.Add(singleEmailRule.Rule);
                    EmailSectionNode[] emailSections = singleEmailRule.Sections;
                    if (emailSections == null)
                    {
                        string message = String.Format("In email notification template {0} there are no entries. This is not a valid template.", singleEmailRule.Rule);
                        ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                            "NotificationEmailTemplates",
                            message);
                        myFindings.Add(finding);
                        continue;
                    }
                    int emailSectionCount = emailSections.Count();
                    HashSet <Schema.VaultSettings.Notifications.Templates.EmailRule.SectionTypes> sections =  new HashSet<Schema.VaultSettings.Notifications.Templates.EmailRule.SectionTypes>();
                    foreach (var section in emailSections)
                    {
                        var currentSection = section.Section;
                        sections.Add(currentSection);
                    }
                    if(sections.Count != emailSectionCount)
                    {
                        string message = String.Format("In email notification template {0} unique section count does not match. Are there duplicate sections?", singleEmailRule.Rule);
                        ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                            "NotificationEmailTemplates",
                            message);
                        myFindings.Add(finding);
                    }
                }
                if(uniqueEmailRules.Count != emailRuleCount)
                {
                    ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                    "NotificationEmailTemplates",
                    "In email notification templates are not unique. Are there duplicate template definitions?");
                    myFindings.Add(finding);
                }
            }

            if (pushRuleExists)
            {
                var myPushRules = conf.Notifications.NotificationTemplates.PushRule.ToArray();
                var pushRuleCount = conf.Notifications.NotificationTemplates.PushRule.Count();

                HashSet<int> uniquePushRules = new HashSet<int>();

                foreach (var singlePushRule in myPushRules)
                {
                    uniquePushRules.Add(singlePushRule.Rule);
                    PushSectionNode[] pushSections = singlePushRule.Sections;
                    if (pushSections == null)
                    {
                        string message = String.Format("In push notification template {0} there are no entries. This is not a valid template.", singlePushRule.Rule);
                        ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                            "NotificationPushTemplates",
                            message);
                        myFindings.Add(finding);
                        continue;
                    }
                    int pushSectionCount = pushSections.Count();
                    HashSet<Schema.VaultSettings.Notifications.Templates.PushRule.SectionTypes> sections = new HashSet<Schema.VaultSettings.Notifications.Templates.PushRule.SectionTypes>();
                    foreach (var section in pushSections)
                    {
                        var currentSection = section.Section;
                        sections.Add(currentSection);
                    }
                    if (sections.Count != pushSectionCount)
                    {
                        string message = String.Format("In push notification template {0} unique section count does not match. Are there duplicate sections?", singlePushRule.Rule);
                        ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                            "NotificationPushTemplates",
                            message);
                        myFindings.Add(finding);
                    }
                }
                if (uniquePushRules.Count != pushRuleCount)
                {
                    ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning,
                    "NotificationPushTemplates",
                    "In push notification templates are not unique. Are there duplicate template definitions?");
                    myFindings.Add(finding);
                }
            }
            return myFindings;
        }

        private bool IsVaultAttachedToMultipleServers(Vault vault)
        {
            return vault.GetVaultServerAttachments().Count > 1;
        }

        private IEnumerable<ValidationFinding> SearchValidations(IConfigurationRequestContext context, Schema.VaultSettings.VaultSettingsSchema conf)
        {
            List<ValidationFinding> myFindings = new List<ValidationFinding>();

            // Notify when indexer type is changed as search index will be rebuilt.
            if (conf.Search.Indexes.Any((node) => node.ServiceType != SearchEngine.DtSearch && node.ServiceType != SearchEngine.None))
            {
                myFindings.Add(new ValidationFinding(
                    ValidationFindingType.Hint,
                    Resources.TextResources.VaultSettingsDomainNode__Label,
                    "Number of Parallel Indexers",
                    "Indexes",
                    String.Format("Increasing the number of parallel indexers causes the search index to be rebuilt.\nUse discretion when changing this setting."),
                    null
                ));
            }

            // Checks for partition count settings when vault is attached to multiple servers
            if (FlaggedFeatures.Server.F5664_IndexerSettings && FlaggedFeatures.Server.f4063_VaultServerAttachments && IsVaultAttachedToMultipleServers(context.Vault))
            {
                foreach (var node in conf.Search.Indexes.Where((node) => node.AdditionalOptions?.PartitionCount > 1))
                {
                    string errMsg = "In \"Additional Options\", the number of parallel indexers cannot be greater than one (index " + node.Name + ").";
                    ValidationFinding finding = new ValidationFinding(ValidationFindingType.Warning, "PartitionCount",
                        errMsg);
                    myFindings.Add(finding);
                }
            }
            return myFindings;
        }
    }
}
