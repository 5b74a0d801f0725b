/*
 * Shared gRPC constant: -1 marks a message size with no limit.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public static class GrpcConstants
	{
		public const int MessageSizeUnlimited = -1;
	}
}
