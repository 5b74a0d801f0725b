/*
 * One remoting connection: it has a settable id, headers, a maximum message size and a
 * last-receive time, sends GroundLinkMessage objects, and raises events when a message arrives and
 * when it closes.
 */
using System;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	public interface IGrpcRemotingConnection
	{
		string Id { get; set; }
		bool IsClosed { get; }
		void Close( Exception ex = null );
		DateTime LastMessageReceived { get; }
		int MaxMessageSize { get; }
		IReadOnlyDictionary<string, string> Headers { get; }

		event EventHandler<RemoteMessageReceivedEventArgs> MessageReceived;
		event EventHandler<GrpcConnectionEventArgs> Closed;

		void SendMessage( GroundLinkMessage message );
	}
}
