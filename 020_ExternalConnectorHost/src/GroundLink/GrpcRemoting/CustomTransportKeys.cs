/*
 * String keys for GroundLink remoting metadata carried with transport messages.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public static class CustomTransportKeys
	{
		public const string MessageType = "groundlink-message-type";
		public const string RequestId = "groundlink-request-id";
		public const string MethodName = "groundlink-method-name";
		public const string Async = "groundlink-async";
		public const string Test = "groundlink-test";
		public const string Error = "groundlink-error";
		public const string SplitMessageIndex = "groundlink-split-message-index";
		public const string SplitMessageTerminator = "groundlink-split-message-terminator";
		/// <summary>
		/// The key text spells cancelled with two Ls, unlike the field name, so compare against
		/// this constant rather than retyping the string.
		/// </summary>
		public const string SplitMessageCanceled = "groundlink-split-message-cancelled";
		public const string Timeout = "groundlink-timeout";
		public const string Received = "groundlink-message-received";
	}
}
