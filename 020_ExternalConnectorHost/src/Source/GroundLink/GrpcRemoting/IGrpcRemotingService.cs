/*
 * Remoting service that starts with settings, stops, and raises client-connected and
 * authentication events.
 */
using System;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public interface IGrpcRemotingService
	{
		event EventHandler<GrpcConnectionEventArgs> ClientConnected;
		event EventHandler<GrpcAuthenticationEventArgs> Authenticate;

		void Start( GrpcRemotingServiceSettings settings );
		void Stop();
	}
}
