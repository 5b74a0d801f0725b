/*
 * Kind of remoting message; zero means Undefined, the enum default.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public enum RemotingMessageType
	{
		Undefined = 0,
		Request = 1,
		Response = 2,
	}
}
