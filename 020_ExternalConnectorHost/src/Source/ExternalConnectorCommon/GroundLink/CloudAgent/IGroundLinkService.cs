/*
 * A remote GroundLink service as the host sees it: application and service info, connection
 * settings, the remote application, its domain definition and connection state, with calls to mark
 * it unavailable or replace the domain definition.
 */
using CyviRel.Extensibility.Applications;
using CyviRel.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	public interface IGroundLinkService : IService, IExtensionMethodTarget
	{
		RemoteApplicationInfo AppInfo { get; }
		RemoteServiceInfo ServiceInfo { get; }
		CyviRelConnectionSettings ConnectionSettings { get; }
		GroundApplication RemoteApp { get; }
		string RemoteDomainDefinition { get; }
		bool IsConnected { get; }
		void SetRemoteServiceUnavailable();

		string GetDefaultDomainDefinitionKey();
		void SetDomainDefinition( string domainDefinition );

	}
}
