/*
 * Builds a GroundLinkObjectTypeService for a given remote service description, and Create is
 * virtual so a subclass can return a different service instance.
 */
using System.Resources;
using Grpc.Core;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFiles.VAF.Configuration;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    public class GroundLinkObjectTypeServiceFactory
	{
		public virtual GroundLinkObjectTypeService Create(CyviRel.GroundLink.RemoteServiceInfo serviceInfo)
		{
			return new GroundLinkObjectTypeService(serviceInfo);
		}
    }
}
