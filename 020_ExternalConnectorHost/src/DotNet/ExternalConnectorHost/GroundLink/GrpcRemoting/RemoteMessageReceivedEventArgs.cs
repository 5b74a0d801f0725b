/*
 * Carries one received ground-link message to MessageReceived handlers; the class is marked
 * serializable.
 */
using System;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	[global::System.Serializable]
	public class RemoteMessageReceivedEventArgs : EventArgs
	{
		public GroundLinkMessage Message { get; private set; }

		public RemoteMessageReceivedEventArgs(GroundLinkMessage message)
		{
			this.Message = message;
		}
	}
}
