using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	/// <summary>
	/// Wraps the static RemotingServices methods to virtual so that it's easier to mock.
	/// </summary>
	public class RemotingServicesOperations
	{
		/// <summary>
		/// Unique server identity for this app domain.
		/// </summary>
		static string serverIdentity;

		/// <summary>
		/// Wraps & returns RemotingServices.Connect(type, uri)
		/// </summary>
		/// <typeparam name="TObj"></typeparam>
		/// <param name="url"></param>
		public virtual TObj CreateRemoteObject<TObj>(string url)
		{
			return (TObj)RemotingServices.Connect(typeof(TObj), url);
		}

		/// <summary>
		/// Wraps RemotingServices.Marshal( okObj, uri )
		/// </summary>
		public virtual void MarshalObject(MarshalByRefObject obj, string uri)
		{
			if(UnitTestStatus.NotTesting)
				RemotingServices.Marshal(obj, uri);
		}

		/// <summary>
		/// Wraps ChannelServices.RegisterChannel( channel, ensureSecurity )
		/// </summary>
		/// <param name="channel"></param>
		/// <param name="ensureSecurity"></param>
		public virtual void RegisterChannel(IChannel channel, bool ensureSecurity)
		{
			ChannelServices.RegisterChannel(channel, ensureSecurity);
		}

        /// <summary>
		/// Wraps ChannelServices.UnregisterChannel( channel )
		/// </summary>
		/// <param name="channel"></param>
		public virtual void UnregisterChannel(IChannel channel)
        {
            ChannelServices.UnregisterChannel(channel);
        }

        /// <summary>
        /// Service identity for this process.
        /// </summary>
        public virtual string GetServerIdentity()
		{
			//
			// Service identity for this process.
			// Usually remote service objects are called through following: tcp://ip:1234/id/uri
			// Where 'id' = identity of the service process and 'uri' = object uri
			// Following code retrives an existing uri for this process.
			//

			if (serverIdentity == null)
			{
				if(UnitTestStatus.Testing)
				{
					serverIdentity = System.Guid.NewGuid().ToString("B").Replace( "-", "_" ).ToLower();
				}
				else
				{
					var dummy = new DummyMarshalByRef();
					MarshalObject(dummy, "dummy.rem");
					var uri = RemotingServices.GetObjectUri(dummy);
					// Mono keeps the given URI as is; its own URIs have the form "<id>/<n>.rem".
					if (!uri.Contains("/"))
						uri = "/" + RemotingServices.Marshal(new DummyMarshalByRef()).URI;

					var uriParts = uri.Split(new[] { '/' });

					if (uriParts.Length > 2)
					{
						serverIdentity = uriParts[1];
					}
				}
			}

			return serverIdentity;
		}

		private class DummyMarshalByRef : MarshalByRefObject
		{
		}
	}
}
