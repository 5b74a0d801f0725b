/*
 * Looks up the RemoteDomain that belongs to a given application GUID.
 */
using System;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
	public interface IRemoteDomainMap
	{
		RemoteDomain GetRemoteDomainByApplicationGuid( Guid applicationGuid );
	}
}
