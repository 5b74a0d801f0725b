/*
 * Defines a serializable status record for a remote connection and an abstract base that stands in
 * locally for a remote service of type T. The base starts with only a service description.
 * SetRemoteServiceAvailable attaches the remote service, connection settings and ground
 * application, and SetRemoteServiceUnavailable detaches them; both then call the subclass's
 * UpdateConnections. Extension method calls are forwarded through the ground application with an
 * access check. In returned text, the service's Guid and ApplicationGuid are rewritten to its
 * RemoteGuid and CloudAgentApplication.AppGuid.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.Serialization;
using Grpc.Core;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFiles.VAF.Configuration;
using MFilesAPI;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    /// <summary>
    /// Only the properties marked DataMember take part in data contract serialization.
    /// </summary>
    [DataContract]
    public class RemoteConnectionStatusInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool CanOpenSessions { get; set; }
    }

    public abstract class GroundLinkService<T> : MarshalByRefObject, IGroundLinkService, Extensibility.Applications.IService, Extensibility.Applications.IExtensionMethodTarget where T : class, Extensibility.Applications.IService
    {
        /// <summary>
        /// A new instance is built on every read from the current ServiceInfo, so it follows a
        /// ServiceInfo replaced by SetRemoteServiceAvailable.
        /// </summary>
        public virtual CyviRel.GroundLink.RemoteApplicationInfo AppInfo => new CyviRel.GroundLink.RemoteApplicationInfo()
        {
            VaultGuid = this.ServiceInfo.VaultGuid,
            ApplicationGuid = this.ServiceInfo.ApplicationGuid
        };

        public virtual CyviRel.GroundLink.RemoteServiceInfo ServiceInfo { get; protected set; }

        public virtual CyviRel.GroundLink.CyviRelConnectionSettings ConnectionSettings { get; protected set; }

        public CyviRel.GroundLink.GroundApplication RemoteApp { get; protected set; }

        public virtual T RemoteService { get; protected set; }

        public virtual string RemoteDomainDefinition { get; protected set; }

        /// <summary>
        /// Connection state is judged only by RemoteService being set; RemoteApp and
        /// ConnectionSettings are not checked.
        /// </summary>
        public virtual bool IsConnected => this.RemoteService != null;

        public virtual string Name => this.ServiceInfo.Name;

        public virtual Guid Guid => this.ServiceInfo.RemoteGuid;


        public GroundLinkService(CyviRel.GroundLink.RemoteServiceInfo serviceInfo)
        {
            this.ServiceInfo = serviceInfo;
        }

        /// <summary>
        /// Remote service is available, set it to the remote service proxy object.
        /// </summary>
        public virtual void SetRemoteServiceAvailable(CyviRel.GroundLink.CyviRelConnectionSettings connectionSettings, CyviRel.GroundLink.RemoteServiceInfo serviceInfo, Extensibility.Applications.IService remoteService, CyviRel.GroundLink.GroundApplication remoteApp)
        {
            if (connectionSettings == null)
                throw new ArgumentNullException(nameof(connectionSettings));
            if (serviceInfo == null)
                throw new ArgumentNullException(nameof(serviceInfo));
            if (remoteService == null)
                throw new ArgumentNullException(nameof(remoteService));
            if (remoteApp == null)
                throw new ArgumentNullException(nameof(remoteApp));
            // All checks run before any field is assigned, so a rejected call leaves the previous
            // remote state untouched, and the cast below cannot yield null.
            if (!(remoteService is T))
                throw new Exception($"Incorrect service type.");

            // The stored service description is replaced by the one passed here, not merged with
            // it.
            this.ServiceInfo = serviceInfo;
            this.ConnectionSettings = connectionSettings;
            this.RemoteService = remoteService as T;
            // Null when the remote object does not implement IExtensionMethodTarget;
            // ExecuteExtensionMethod then throws NotSupportedException.
            this.extMethodTarget = remoteService as Extensibility.Applications.IExtensionMethodTarget;
            this.RemoteApp = remoteApp;
            // Called last so the subclass sees all the new remote state together.
            this.UpdateConnections();
        }

        /// <summary>
        /// Remote acccess is lost, clear remote service object.
        /// </summary>
        public virtual void SetRemoteServiceUnavailable()
        {
            this.RemoteService = default(T);
            this.extMethodTarget = null;
            this.RemoteApp = null;
            // ServiceInfo is kept, with only its remote references cleared; ConnectionSettings
            // keeps its last value.
            this.ServiceInfo.ClearRemoteConnectionReferences();
            this.UpdateConnections();
        }

        private Extensibility.Applications.IExtensionMethodTarget extMethodTarget;

        public virtual string ExecuteExtensionMethod(Extensibility.Applications.IOperationContext operationContext, string instance, string method, string input)
        {
            if (this.RemoteService == null)
                throw new Exception(ErrorStrings.GroundLink_ServiceUnavailable);
            if (this.extMethodTarget == null)
                throw new NotSupportedException(ErrorStrings.GroundLink_ExtensionMethodsNotSupported);

            var remoteOperationContext = new GroundLink.RemoteOperationContext(operationContext.TransactionVault, this.ConnectionSettings, includeSessionAccessInfo: true);
            var response = "";
            try
            {
                // If the input is a JSON object whose "text" is "latest-configuration", that value
                // is first replaced by the result of GetConfiguration on the same instance. For
                // example, {"text":"latest-configuration"} becomes {"text":"<returned
                // configuration>"}. If the input is not JSON or this step throws, the original
                // input is sent unchanged.
                var dictInput = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(input);
                if (dictInput?.ContainsKey("text") == true && dictInput["text"] == "latest-configuration")
                {
                    var configuration = this.RemoteApp.ExecuteExtensionMethodWithAccessCheck(remoteOperationContext, extMethodTarget, instance, "GetConfiguration", null);
                    dictInput["text"] = configuration;
                    input = Newtonsoft.Json.JsonConvert.SerializeObject(dictInput);
                }
            }
            catch (Exception) { }

            response = this.RemoteApp.ExecuteExtensionMethodWithAccessCheck(remoteOperationContext, extMethodTarget, instance, method, input);
            return RerouteConfigurationResponse(response);
        }

        private string RerouteConfigurationResponse(string response)
        {
            // Null responses pass through without rewriting.
            if (response == null)
                return response;
            // Each GUID is replaced in both the 32-digit "N" form and the hyphenated default form,
            // so either spelling in the text is rewritten.
            return response
                .Replace(this.ServiceInfo.Guid.ToString("N"), this.ServiceInfo.RemoteGuid.ToString("N"))
                .Replace(this.ServiceInfo.Guid.ToString(), this.ServiceInfo.RemoteGuid.ToString())
                .Replace(this.ServiceInfo.ApplicationGuid.ToString("N"), CloudAgentApplication.AppGuid.ToString("N"))
                .Replace(this.ServiceInfo.ApplicationGuid.ToString(), CloudAgentApplication.AppGuid.ToString());
        }

        public virtual string GetDefaultDomainDefinitionKey()
        {
            return this.ServiceInfo.GetDefaultDomainDefinitionKey();
        }

        public virtual void SetDomainDefinition(string domainDefinition)
        {
            // The stored definition gets the same GUID rewriting as extension method responses.
            this.RemoteDomainDefinition = RerouteConfigurationResponse(domainDefinition);
        }

        /// <summary>
        /// Never returns false; an unavailable service or missing extension method support is
        /// reported by throwing instead.
        /// </summary>
        public virtual bool CheckExtensionMethodAccess(Extensibility.Applications.IOperationContext operationContext, string instance, string method)
        {
            if (this.RemoteService == null)
                throw new Exception("Remote service not available.");
            if (this.extMethodTarget == null)
                throw new NotSupportedException("Service does not support extension methods.");

            return true;
        }

        /// <summary>
        /// Hook run after every change of remote availability, once the new state is in place.
        /// </summary>
        protected abstract void UpdateConnections();

    }

}
