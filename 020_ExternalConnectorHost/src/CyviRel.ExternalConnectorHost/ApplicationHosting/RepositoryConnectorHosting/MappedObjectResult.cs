/*
 * Bundles a mapped object version with its properties and the connector's object version data into
 * one immutable-from-outside object; both values are set once by the constructor, with private
 * setters, and neither is checked for null.
 */
using MFExtConnector = CyviRel.Extensibility;
using MFExtConnectorExtRepo = CyviRel.Extensibility.ExternalRepositories;
using MFCommonTypes = CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class MappedObjectResult
	{
		public MFCommonTypes.ObjectVersionExWithProperties Mapped { get; private set; }
		public MFExtConnectorExtRepo.ObjectVersionData Connector { get; private set; }
		public MappedObjectResult(MFCommonTypes.ObjectVersionExWithProperties mapped, MFExtConnectorExtRepo.ObjectVersionData connector)
		{
			this.Mapped = mapped;
			this.Connector = connector;
		}
	}
}
