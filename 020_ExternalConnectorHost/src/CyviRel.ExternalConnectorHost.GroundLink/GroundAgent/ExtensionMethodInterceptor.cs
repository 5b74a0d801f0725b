/*
 * Holds configuration saved by a service in a staging area until someone applies it with a
 * password. ExecuteExtensionMethodWithAccessCheck first checks access.
 * PreHandlersForExecuteExtensionMethod then answers GetConfiguration, password-less
 * SaveConfiguration, GroundDiscard, GroundApply and RemoveConfiguration itself. Any other call
 * runs on the target, and PostHandlersForExecuteExtensionMethod adjusts its output. The staged
 * text lives in the StagedConfigurationManager, keyed by service and instance, and the handlers
 * share it: saving writes it; discard, apply and remove overwrite it with an empty string; reading
 * configuration, commands or validations consults it. Password prompts are modal dashboards whose
 * OK button calls the same method again, so an apply or remove takes two round trips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.Applications;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain;
using CyviRel.ExternalConnectorHost.UiDashboards.Components.InputPrompt;
using CyviRel.ExternalConnectorHost.UIDashboards;
using System.IO;
using MFilesAPI;
using MFiles.VAF.Configuration.Interfaces.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using CyviRel.Extensibility.Common;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    /// <summary>
    /// Intercepts configuration extension method calls and routes them through the <see cref="StagedConfigurationManager"/>.
    /// </summary>
    public class ExtensionMethodInterceptor
    {
        /// <summary>
        /// Stores the staged configuration text per service and instance. Every staging handler
        /// below reads or writes it, so changes made through it persist between calls to this
        /// class.
        /// </summary>
        private readonly StagedConfigurationManager stagedConfManager;
        /// <summary>
        /// Accessor for determining the <see cref="CyviRel.Extensibility.Applications.IApplicationContext"/> associated with the local application.
        /// </summary>
        public CyviRel.Extensibility.Applications.IApplicationContext LocalAppContext { get; }
        /// <summary>
        /// Vault acquired by the local application - intended for implementing a VAF custom application.
        /// </summary>
        public Vault PermanentVault { get { return LocalAppContext.PermanentVault; } }
        /// <summary>
        /// Agent settings.
        /// </summary>
        public GroundAgentSettings Settings { get; }

        /// <summary>
        /// Initializes class members.
        /// </summary>
        /// <param name="localAppContext">Application context associated with the local (calling) application instance.</param>
        /// <param name="stagedConfManager">Ground Agent staged configuration manager.</param>
        /// <param name="settings">Ground Agent settings.</param>
        public ExtensionMethodInterceptor(CyviRel.Extensibility.Applications.IApplicationContext localAppContext, StagedConfigurationManager stagedConfManager, GroundAgentSettings settings)
        {
            // All three dependencies are required, because the handlers dereference each of them
            // without further null checks.
            if (localAppContext == null)
                throw new ArgumentNullException("localAppContext");
            if (stagedConfManager == null)
                throw new ArgumentNullException("stagedConfManager");
            if (settings == null)
                throw new ArgumentNullException("settings");

            LocalAppContext = localAppContext;
            this.stagedConfManager = stagedConfManager;
            Settings = settings;
        }

        /// <summary>
        /// Checks if the operation context user has rights to execute the extension method, and invokes the 
        /// method after that check. 
        /// </summary>
        /// <param name="operationContext"><see cref="CyviRel.Extensibility.Applications.IOperationContext"/> that has the vault where the operation is to be executed.</param>
        /// <param name="target">Extension method execution target, e.g. IService.</param>
        /// <param name="instance">The ID of the extension method instance.</param>
        /// <param name="method">The name of the method.</param>
        /// <param name="input">The input of the method.</param>
        /// <returns>The output of the extension method.</returns>
        /// <exception cref="UnauthorizedAccessException">The user doesn't have admin rights.</exception>
        public string ExecuteExtensionMethodWithAccessCheck(IOperationContext operationContext, IExtensionMethodTarget target, string instance, string method, string input)
        {
            // The access check runs before any handler, so staged-only operations such as
            // GroundDiscard need the same rights as calls that reach the target. The cast to
            // IService only names the service in the message.
            if (!target.CheckExtensionMethodAccess(operationContext, instance, method))
                throw new UnauthorizedAccessException(string.Format(ErrorStrings.NoAdminRights, ((IService)target).Name, method));

            // When a pre-handler sets handled, it answers the call itself: the target is never
            // invoked and the post-handlers are skipped.
            string preResult = PreHandlersForExecuteExtensionMethod(operationContext, target, instance, method, input, out bool handled);
            if (handled)
                return preResult;
            string result = target.ExecuteExtensionMethod(operationContext, instance, method, input);
            // The input is parsed only to read the capability headers. An empty input counts as an
            // empty object, which makes the capability check return false.
            JObject inputJson = JObject.Parse(string.IsNullOrEmpty(input) ? "{}" : input);
            bool dynamicApplyButtonSupported = IsDynamicApplyButtonSupported(inputJson);
            return PostHandlersForExecuteExtensionMethod(target, instance, method, dynamicApplyButtonSupported, result);
        }

        internal string PreHandlersForExecuteExtensionMethod(CyviRel.Extensibility.Applications.IOperationContext operationContext, IExtensionMethodTarget target, string instance, string method, string input, out bool handled)
        {
            // For any method not matched below, this returns an empty string with handled still
            // false, so the caller runs the target.
            string retVal = string.Empty;
            handled = false;
            IService service = (IService)target;

            JObject inputJson = JObject.Parse(string.IsNullOrEmpty(input) ? "{}" : input);
            if (method == "GetConfiguration")
            {
                // When a staged configuration exists, it is returned in place of the live one, so
                // the editor shows the pending changes. Otherwise the call falls through to the
                // target.
                if (stagedConfManager.GetStagedConfiguration(service, instance, out retVal))
                {
                    handled = true;
                }
            }
            else if (method == "SaveConfiguration" && Password(inputJson) == null)
            {
                // A save without a password is staged rather than stored, while a save that
                // carries a password falls through to the target. Validation calls the target
                // directly, so the staged-configuration warning from the post-handler is not part
                // of these findings.
                string validationsJson = target.ExecuteExtensionMethod(operationContext, instance, "ValidateConfiguration", input);
                JArray validations = JArray.Parse(string.IsNullOrEmpty(validationsJson) ? "[]" : validationsJson);
                // Finding types are compared by their JSON form. Only Error and Exception block
                // staging; a Warning or any other type lets it proceed.
                string errorType = JToken.FromObject(ValidationFindingType.Error).ToString();
                string exceptionType = JToken.FromObject(ValidationFindingType.Exception).ToString();
                if (validations.FirstOrDefault(el => el.Value<string>("type") == errorType || el.Value<string>("type") == exceptionType) != null)
                {
                    throw new ApplicationException(ErrorStrings.GroundLink_ValidationErrors);
                }

                // Only the "text" property of the input is staged; other input fields are not
                // kept.
                stagedConfManager.SetStagedConfiguration(service, instance, inputJson.Value<string>("text"));

                bool dynamicApplyButtonSupported = IsDynamicApplyButtonSupported(inputJson);
                // hasStagedConfiguration is true here, so the returned command list includes the
                // discard command and places the apply command in both menus as well as the button
                // bar.
                retVal = JsonConvert.SerializeObject(CommandUpdateResponse(target, instance, dynamicApplyButtonSupported, true));
                handled = true;
            }
            else if (method == "GroundDiscard")
            {
                // Discarding overwrites the staged text with an empty string; no separate delete
                // call is made.
                stagedConfManager.SetStagedConfiguration(service, instance, string.Empty);

                bool dynamicApplyButtonSupported = IsDynamicApplyButtonSupported(inputJson);
                ConfigurationDomainCommandResponse response = CommandUpdateResponse(target, instance, dynamicApplyButtonSupported, false);
                // Calling the target directly bypasses the GetConfiguration pre-handler, so the
                // editor reloads the live configuration, marked unchanged by IsDirty false.
                string configurationJson = target.ExecuteExtensionMethod(operationContext, instance, "GetConfiguration", input);
                response.Directives.Add(new ClientDirective.LoadConfiguration { Configuration = configurationJson, IsDirty = false });
                retVal = JObject.FromObject(response).ToString();
                handled = true;
            }
            else if (method == "GroundApply")
            {
                // Apply always counts as handled, whether it saves, prompts or reports a message.
                retVal = PreExecuteGroundApply(operationContext, target, instance, inputJson);
                handled = true;
            }
            else if (method == "RemoveConfiguration")
            {
                // Removal needs the password. With none, the prompt is returned; its input is
                // named "password", the key Password reads, and its OK button calls
                // RemoveConfiguration again.
                var password = Password(inputJson);
                if (password == null)
                    retVal = PasswordQueryCommandResponse(service, instance, method, Headers(inputJson));
                else if (Settings.ConfigurationPassword != password)
                    retVal = JObject.FromObject(new ConfigurationDomainCommandResponse()
                    {
                        Directives = {
                            new ClientDirective.ShowMessage() { Message = Strings.GroundLink_IncorrectPassword }
                        }
                    }).ToString();
                else
                {
                    // The staged text is cleared before the target removes the live configuration,
                    // so it is gone even if the removal then throws.
                    stagedConfManager.SetStagedConfiguration(service, instance, string.Empty);
                    retVal = target.ExecuteExtensionMethod(operationContext, instance, "RemoveConfiguration", input);
                }
                handled = true;
            }

            return retVal;
        }

        /// <summary>
        /// Applies the staged text in four steps. Nothing staged returns a message, no password
        /// returns the prompt, and a wrong password returns a message. Otherwise the staged text is
        /// saved by the target directly, bypassing the SaveConfiguration pre-handler that would
        /// only stage it again.
        /// </summary>
        internal string PreExecuteGroundApply(IOperationContext operationContext, IExtensionMethodTarget target, string instance, JObject inputJson)
        {
            IService service = (IService)target;
            string stagedConfiguration;
            if (!stagedConfManager.GetStagedConfiguration(service, instance, out stagedConfiguration))
            {
                return JObject.FromObject(new ConfigurationDomainCommandResponse()
                {
                    Directives = {
                        new ClientDirective.ShowMessage() { Message = Strings.GroundLink_NothingToApply }
                    }
                }).ToString();
            }

            var password = Password(inputJson);
            if (password == null)
                return PasswordQueryCommandResponse(service, instance, "GroundApply", Headers(inputJson));
            if (Settings.ConfigurationPassword != password)
                return JObject.FromObject(new ConfigurationDomainCommandResponse()
                {
                    Directives = {
                        new ClientDirective.ShowMessage() { Message = Strings.GroundLink_IncorrectPassword }
                    }
                }).ToString();

            // The staged text replaces whatever "text" the input carried. Other input fields,
            // including the password and headers, are passed to the save unchanged.
            inputJson["text"] = stagedConfiguration;
            var result = target.ExecuteExtensionMethod(operationContext, instance, "SaveConfiguration", inputJson.ToString());

            // hasStagedConfiguration is passed as false because the staged text is about to be
            // cleared. The client therefore receives the command list for the unstaged state, and
            // its editor is loaded with the just-saved text.
            bool dynamicApplyButtonSupported = IsDynamicApplyButtonSupported(inputJson);
            var response = CommandUpdateResponse(target, instance, dynamicApplyButtonSupported, false);
            response.Directives.Add(new ClientDirective.LoadConfiguration { Configuration = stagedConfiguration, IsDirty = false });

            // The target's reply is kept, and the new directives are appended to its "directives"
            // array, which is created when absent. The client thus gets the save's own directives
            // followed by the command update, dashboard refresh and reload.
            JObject resultInJson = JObject.Parse(string.IsNullOrEmpty(result) ? "{}" : result);
            JToken directives;
            if (!resultInJson.TryGetValue("directives", out directives))
            {
                directives = new JArray();
                resultInJson.Add("directives", directives);
            }
            foreach (var directive in response.Directives)
            {
                (directives as JArray).Add(JToken.FromObject(directive));
            }

            // The staged text is cleared only after SaveConfiguration returns. If the save throws,
            // the pending change stays staged and can be applied again.
            stagedConfManager.SetStagedConfiguration(service, instance, string.Empty);

            return resultInJson.ToString();
        }

        /// <summary>
        /// Runs only on output the target produced, never on answers from the pre-handlers.
        /// </summary>
        internal string PostHandlersForExecuteExtensionMethod(CyviRel.Extensibility.Applications.IExtensionMethodTarget target, string instance, string method, bool dynamicApplyButtonSupported, string output)
        {
            IService service = (IService)target;
            // Appends the apply and discard commands to the target's command list, depending on
            // the current staging state.
            if (method == "GetCommands")
            {
                return AddGroundLinkCommands(service, instance, output, dynamicApplyButtonSupported);
            }
            string stagedConfiguration;
            // While a configuration is staged, validation reports one extra Warning finding so the
            // dashboard shows that unapplied changes exist. Being a Warning, it would not block
            // staging in the pre-handler.
            if (method == "ValidateConfiguration" && stagedConfManager.GetStagedConfiguration(service, instance, out stagedConfiguration))
            {
                // An empty output is treated as an empty findings list, so the warning can still
                // be added. The result is written back as compact JSON.
                JArray validations = JArray.Parse(string.IsNullOrEmpty(output) ? "[]" : output);
                ValidationFinding newFinding = new ValidationFinding(
                    ValidationFindingType.Warning,
                    "",
                    Strings.GroundLink_IssueReference,
                    Strings.GroundLink_IssueCategory,
                    Strings.GroundLink_StagedConfigurationIssue,
                    null);
                validations.Add(JObject.FromObject(newFinding));
                output = validations.ToString(Formatting.None);
            }
            return output;
        }

        /// <summary>
        /// An empty or missing password becomes null. An empty prompt submission therefore brings
        /// the prompt back rather than counting as a wrong password, and a save with an empty
        /// password is staged.
        /// </summary>
        private string Password(JObject input)
        {
            string password = input.Value<string>("password");
            if (string.IsNullOrEmpty(password))
                return null;
            return password;
        }

        /// <summary>
        /// The headers are returned only when "__headers" is a JSON object; any other type, or no
        /// such property, yields null.
        /// </summary>
        private JObject Headers(JObject input)
        {
            JToken headers = input["__headers"];
            if (headers != null && headers.Type == JTokenType.Object)
                return (JObject)headers;
            return null;
        }

        /// <summary>
        /// Returns true only when "__headers.capabilities" is an array holding exactly the string
        /// compared below. When it is true, AddGroundLinkCommands leaves out the apply command
        /// while nothing is staged.
        /// </summary>
        private bool IsDynamicApplyButtonSupported(JObject inputJson)
        {
            if (inputJson != null)
            {
                JToken capabilities = inputJson.SelectToken("__headers.capabilities");
                if (capabilities != null && capabilities.Type == JTokenType.Array)
                {
                    // Each array element is turned into a string before the exact, case-sensitive
                    // comparison.
                    foreach (string capability in capabilities.Select(s => s.ToString()))
                    {
                        if (capability == "CommandBarButtonUpdateFix_154798")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the full command list: the target's own sub-domain commands, then the staging
        /// commands. It pairs this list with a dashboard refresh. The target must also implement
        /// IServiceCustomCommands for this to work.
        /// </summary>
        private ConfigurationDomainCommandResponse CommandUpdateResponse(IExtensionMethodTarget target, string instance, bool dynamicApplyButtonSupported, bool hasStagedConfiguration)
        {
            List<IConfigurationDomainCommand> commands = (target as IServiceCustomCommands).GetServiceSubDomainCommandsAsObjects(instance)
                .Cast<IConfigurationDomainCommand>().ToList();
            AddGroundLinkCommands((IService)target, instance, dynamicApplyButtonSupported, hasStagedConfiguration, ref commands);
            return new ConfigurationDomainCommandResponse()
            {
                Directives = {
                    new ClientDirective.UpdateCommands() { Commands = commands },
                    new ClientDirective.RefreshDashboard()
                }
            };
        }

        /// <summary>
        /// Reads the prompt page embedded in this assembly and replaces the quoted "%SRCDATA%"
        /// token, quotes included, with the serialized options. The page therefore receives a JSON
        /// object where a string literal stood. Being virtual, a subclass can supply a different
        /// prompt.
        /// </summary>
        protected virtual string PasswordQueryCommandResponse(IService service, string instance, string method, JObject headers)
        {
            Assembly thisExe = Assembly.GetExecutingAssembly();
            string content;
            string srcResource = "MFiles.ExternalConnectorHost.UIDashboards.InputPrompt.html";
            using (StreamReader sr = new StreamReader(thisExe.GetManifestResourceStream(srcResource)))
            {
                content = sr.ReadToEnd();
            }
            // The OK button calls the same method on the same service and instance through the
            // local application; this is how the entered password reaches the pre-handlers. Cancel
            // has no extension method, and the request headers are carried into the page.
            content = content.Replace("\"%SRCDATA%\"", JsonConvert.SerializeObject(new InputPromptOptions
            {
                Title = Strings.GroundLink_PasswordDialogCaption,
                Dimensions = new System.Drawing.Size(350, 135),
                Resizable = false,
                Message = Strings.GroundLink_PasswordDialogMessage,
                Input = new Input
                {
                    Name = "password",
                    Placeholder = "",
                    Password = true,
                    Focus = true,
                },
                Buttons = new List<Button>()
                {
                    new Button(){ Id = "btn-ok", Label = Strings.GroundLink_PasswordDialogOkButtonLabel, ExtensionMethod = CreateConfigurationDomainCommand(service.Guid, instance, method).ExtensionMethod},
                    new Button(){ Id = "btn-cancel", Label = Strings.GroundLink_PasswordDialogCancelButtonLabel}
                },
                DefaultButtonId = "btn-ok",
                Headers = headers
            }));
            // The prompt is returned as a single ShowModalDashboard directive; the caller reports
            // it as handled without touching staged state.
            return JsonConvert.SerializeObject(new ConfigurationDomainCommandResponse()
            {
                Directives =
                {
                    new ClientDirective.ShowModalDashboard(){ Content = content }
                }
            });
        }

        /// <summary>
        /// The command ID equals the method name. The call is addressed to the local application's
        /// GUID with the given service GUID and instance, so it returns to this interceptor.
        /// </summary>
        private IConfigurationDomainCommand CreateConfigurationDomainCommand(Guid serviceGuid, string instance, string cmdId)
        {
            var methodData = new ExtendedVaultExtensionMethodCall()
            {
                ApplicationGuid = LocalAppContext.Guid.ToString(),
                Service = serviceGuid.ToString(),
                Instance = instance,
                Method = cmdId
            };
            var methodSource = new MethodSourceDefinition(new ExtendedVaultExtensionMethodSource() { Read = methodData });
            return new ConfigurationDomainCommand()
            {
                ID = cmdId,
                ExtensionMethod = methodSource
            };
        }

        /// <summary>
        /// Covers four cases. With dynamic support and nothing staged, it adds nothing. With
        /// dynamic support and staged text, it adds apply in both menus and the button bar, plus
        /// discard. Without dynamic support and with staged text, it adds the same two commands.
        /// Without dynamic support and with nothing staged, it adds apply in the button bar only.
        /// </summary>
        private void AddGroundLinkCommands(IService service, string instance, bool dynamicApplyButtonSupported, bool hasStagedConfiguration, ref List<IConfigurationDomainCommand> commands)
        {
            // An instance-less service gets no staging commands at all.
            if (string.IsNullOrEmpty(instance))
                return;

            // A client that updates command bar buttons dynamically receives the apply command
            // only once something is staged; the command update directives add it later.
            if (dynamicApplyButtonSupported && !hasStagedConfiguration)
                return;

            string localAppGuid = LocalAppContext.Guid.ToString();
            string serviceGuid = service.Guid.ToString();
            var applyMethodSource = new ExtendedVaultExtensionMethodSource()
            {
                Read = new ExtendedVaultExtensionMethodCall()
                {
                    ApplicationGuid = localAppGuid,
                    Service = serviceGuid,
                    Instance = instance,
                    Method = "GroundApply",
                    Input = null
                }
            };

            var applyCommand = new ConfigurationDomainCommand()
            {
                ID = "GroundApply",
                ExtensionMethod = new MethodSourceDefinition(applyMethodSource),
                DisplayName = Strings.GroundLink_ApplyButtonLabel,
                HelpText = "",
                ConfirmMessage = "",
                Locations = new List<ICommandLocation>()
                {
                    new DomainMenuCommandLocation(31, "disk", true, false),
                    new ConfigurationMenuCommandLocation(31, "disk", true, false),
                    new ButtonBarCommandLocation(),
                }
                
            };
            // Removing the first two locations leaves only the button bar entry. This relies on
            // the two menu locations being listed first above.
            if (!hasStagedConfiguration)
            {
                applyCommand.Locations.RemoveRange(0, 2);
            }

            var discardMethodSource = new ExtendedVaultExtensionMethodSource()
            {
                Read = new ExtendedVaultExtensionMethodCall()
                {
                    ApplicationGuid = localAppGuid,
                    Service = serviceGuid,
                    Instance = instance,
                    Method = "GroundDiscard",
                    Input = null
                }
            };

            // Discard appears only in the two menus and never on the button bar.
            var discardCommand = new ConfigurationDomainCommand()
            {
                ID = "GroundDiscard",
                ExtensionMethod = new MethodSourceDefinition(discardMethodSource),
                DisplayName = Strings.GroundLink_DiscardStagedConfButtonLabel,
                HelpText = "",
                ConfirmMessage = "",
                Locations = new List<ICommandLocation>()
                {
                    new DomainMenuCommandLocation(30, "arrowreturnthick-1-w", false, false),
                    new ConfigurationMenuCommandLocation(30, "arrowreturnthick-1-w", false, false),
                }
            };
                
            // Apply is always added once the early returns are passed; discard is added only while
            // something is staged.
            commands.Add(applyCommand);
            if (hasStagedConfiguration)
                commands.Add(discardCommand);
        }
        
        /// <summary>
        /// The GetCommands post-handler reads the staging state itself. The target's output is
        /// parsed as a JSON array only when commands are to be added; otherwise it is returned
        /// untouched, whatever its form.
        /// </summary>
        private string AddGroundLinkCommands(IService service, string instance, string result, bool dynamicApplyButtonSupported)
        {
            List<IConfigurationDomainCommand> commands = new List<IConfigurationDomainCommand>();
            string stagedConfiguration;
            bool hasStagedConfiguration = stagedConfManager.GetStagedConfiguration(service, instance, out stagedConfiguration);

            AddGroundLinkCommands(service, instance, dynamicApplyButtonSupported, hasStagedConfiguration, ref commands);

            if (commands.Count > 0)
            {
                JArray commandsArray = JArray.Parse(result);
                foreach (var command in commands)
                {
                    // Each command is serialized as an object and appended after the target's own
                    // commands. The whole array is returned as compact JSON.
                    commandsArray.Add(JObject.FromObject(command));
                }
                return commandsArray.ToString(Formatting.None, null);
            }

            return result;
        }
    }
}
