using System;
using CyviRelAPI;

namespace CyviRel.ExternalConnectorHost.ApplicationServiceHosts
{
	public interface IServiceHost : IDisposable
	{
		void PrepareToStop();
		void Stop(Vault permanentVault);
	}
}
