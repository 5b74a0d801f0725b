/*
 * Hands callers an MFServerRemotingService through a single getter.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public interface IMFServerRemotingServiceProvider
	{
		MFServerRemotingService GetRemotingService();
	}
}
