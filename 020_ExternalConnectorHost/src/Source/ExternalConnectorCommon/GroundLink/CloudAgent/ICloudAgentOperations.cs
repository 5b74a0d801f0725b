/*
 * Operations a cloud agent exposes for remote services: status and vault listings, the last server
 * error and listening state, checking and forgetting services, and three calls that disturb a
 * given service's connection.
 */
using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;
using CyviRel.GroundLink;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
	public interface ICloudAgentOperations
	{
		bool CanServiceBeForgotten( Guid remoteServiceGuid );
		void ForgetService( Guid remoteServiceGuid );
		IEnumerable< RemoteServiceStatusInfo > GetStatusInfoForRemoteServices( Guid? remoteVaultGuid = null );
		IEnumerable< RemoteVaultInfo > GetRemoteVaults();
		Exception GetLastServerError();
		bool IsServerListening();
		bool DebugMode { get; }

		// Methods for debugging the server.
		void ZombifyService( Guid remoteServiceGuid );
		void KillServiceConnection( Guid remoteServiceGuid );
		void FloodServiceConnection( Guid remoteServiceGuid );

	}

}
