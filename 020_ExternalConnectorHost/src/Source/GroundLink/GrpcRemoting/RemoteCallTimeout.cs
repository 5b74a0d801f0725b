/*
 * Named timeout choices for a remote call; Default is zero.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public enum RemoteCallTimeout
	{
		Default = 0,
		Quick = 1,
		Extended = 2,
		None = 3,
		Immediate = 4,
	}
}
