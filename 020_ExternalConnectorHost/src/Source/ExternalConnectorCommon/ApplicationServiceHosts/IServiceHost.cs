/*
 * Disposable service host with PrepareToStop and a Stop that takes a Vault.
 */
using System;
using MFilesAPI;

namespace CyviRel.ExternalConnectorHost.ApplicationServiceHosts
{
	public interface IServiceHost : IDisposable
	{
		void PrepareToStop();
		void Stop(Vault permanentVault);
	}
}
